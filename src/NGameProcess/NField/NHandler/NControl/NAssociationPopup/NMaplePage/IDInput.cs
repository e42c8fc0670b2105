/*
 * Handles the ID field on the maple page of the association popup. Releasing the field opens the
 * on-screen keyboard, and Callback reflects each update on the page. Once input ends, Callback
 * stores the trimmed text as the page's ID value.
 */
using NBase.NObject;
using NGameObject.NControl.NAssociationPopup;
using NGameProcess.NStatic;
using UnityEngine;
using Keyboard = NGameProcess.NStatic.Keyboard;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NMaplePage
{
    public class IDInput : IHandler
    {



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
            Keyboard.Open(Callback, true);
        }


        public static void Callback(string text, bool isEnd)
        {
            MaplePage page = NGameObject.NObject.Static.Instance.Field.AssociationPopup.Control.MaplePage;

            if (isEnd)
            {
                // Only the final text is trimmed, so " abc " is stored as "abc" even though the
                // live display kept the spaces.
                page.IDValue = text.Trim();
            }
            else
            {
                // An empty edit or a lone backspace character brings back the label and hides the
                // value text.
                if (string.IsNullOrEmpty(text) || text == "\b")
                {
                    if (!page.IDLabelText.gameObject.activeInHierarchy) { page.IDLabelText.gameObject.SetActive(true); }
                    if (page.IDValueText.gameObject.activeInHierarchy) { page.IDValueText.gameObject.SetActive(false); }
                }
                else
                {
                    if (page.IDLabelText.gameObject.activeInHierarchy) { page.IDLabelText.gameObject.SetActive(false); }
                    if (!page.IDValueText.gameObject.activeInHierarchy) { page.IDValueText.gameObject.SetActive(true); }
                    page.IDValueText.SetText(text, false);
                }
            }
        }
    }
}
