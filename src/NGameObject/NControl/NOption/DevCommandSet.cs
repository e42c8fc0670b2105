/*
 * Numeric keypad for entering a developer command value into InputText. Each Key describes a
 * keypad button by type and digit value. Append, Delete and SetMinus edit the text, and
 * IsMinusValue tracks whether a leading minus sign applies. Initialize clears both the text and
 * the sign.
 */
using System.Collections.Generic;

using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NOption
{
    public class DevCommandSet : MonoBehaviour
    {
        public enum EKeyType
        {
            Number,
            Delete,
            Minus
        }

        [System.Serializable]
        public class Key
        {
            public EKeyType Type;
            public CUIButton Button;
            public int Value;
        }

        public CUIButton CloseButton;
        public CUIText InputText;
        public List<Key> KeyList;
        public CUIListNew CommandList;

        private Dictionary<string, string> commandTree = new Dictionary<string, string>();
        public Dictionary<string, string> CommandTree { get { return this.commandTree; } }

        public bool IsMinusValue { get; set; }

        public void Initialize()
        {
            this.InputText.SetText(string.Empty);
            this.IsMinusValue = false;
        }

        /// <summary>
        /// Adds a minus sign first only when the text is empty, the sign flag is set and the digit
        /// is nonzero. Typing 0 with the sign set therefore gives 0, not -0. Example: empty text,
        /// IsMinusValue true and value 5 give -5.
        /// </summary>
        public void Append(int value)
        {
            string text = this.InputText.Label.text;

            if (0 == text.Length && this.IsMinusValue && 0 != value)
            {
                text = "-";
            }

            text += value;
            this.InputText.SetText(text);
        }
        /// <summary>
        /// Removes the last character, and deleting a lone minus sign also clears IsMinusValue.
        /// Example: -7 becomes -, then becomes empty with the flag off.
        /// </summary>
        public void Delete()
        {
            string text = this.InputText.Label.text;
            if (0 == text.Length) { return; }

            if (1 == text.Length && "-" == text) { this.IsMinusValue = false; }

            text = text.Remove(text.Length - 1);
            this.InputText.SetText(text);
        }
        /// <summary>
        /// Does nothing when the flag already matches. Turning it off removes every minus sign from
        /// the text; turning it on adds one at the front, even to empty text, so 12 becomes -12.
        /// </summary>
        public void SetMinus(bool set)
        {
            if (this.IsMinusValue == set) { return; }

            this.IsMinusValue = set;

            string text = this.InputText.Label.text;

            if (false == set)
            {
                text = text.Replace("-", string.Empty);
            }
            else
            {
                text = "-" + text;
            }

            this.InputText.SetText(text);
        }
    }
}
