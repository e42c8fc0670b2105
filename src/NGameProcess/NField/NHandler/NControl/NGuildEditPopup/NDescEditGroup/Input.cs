/*
 * Starts editing the guild description. Releasing the input field clears the stored and displayed
 * text and opens the keyboard with CallbackInput. CallbackInput checks each text update against
 * the length limit, keeps the raw text in TextData and shows a default description when the text
 * is blank.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup
{
    public class Input : NBase.NObject.IHandler
    {
        public Input()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;

            // Both the stored value and the label are reset before the keyboard opens, so an
            // earlier edit does not carry over.
            objectControl.DescEditGroup.TextData = string.Empty;
            objectControl.DescEditGroup.InputText.SetText(string.Empty);
            NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(CallbackInput));
        }

        public void CallbackInput(string text, bool isEnd)
        {
            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            // Too-long text shows a notice and returns without touching TextData or the label, so
            // the last accepted text stays. Example: with a limit of 50, a 51-character update is
            // rejected.
            if (text != null && text.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxGuildDescriptionLength.Value)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_CanNotInput");       
                return;
            }

            var descInputText = objectControl.DescEditGroup.InputText;

            // Null, empty or a single backspace character shows the localized default description
            // while TextData stays empty, so ChangeDesc would send an empty string.
            if (string.IsNullOrEmpty(text) || text == "\b")
            {
                text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIGuildEditPopup_DefaultDescription");
                objectControl.DescEditGroup.TextData = string.Empty;
            }
            else
            {
                objectControl.DescEditGroup.TextData = text;
            }

            descInputText.SetText(text);
        }
    }
}
