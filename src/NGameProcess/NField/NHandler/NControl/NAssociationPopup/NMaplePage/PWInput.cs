/*
 * Password entry for the Maple page of the association popup. Releasing the control opens the
 * on-screen keyboard with Callback, which gets the text as it is typed. While typing, empty input
 * or a lone backspace shows the placeholder label; any other text hides it and shows one asterisk
 * per character. When input ends, the trimmed text is stored as the page's password value.
 */
using System.Text;
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Debug = Swift.Infra.Trace;

namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NMaplePage
{
    public class PWInput : NBase.NObject.IHandler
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
            NGameProcess.NStatic.Keyboard.Open(Callback, true);
        }

        /// <summary>
        /// Pw 입력
        /// </summary>
        /// <param name="text"></param>
        /// <param name="isEnd"></param>
        public static void Callback(string text, bool isEnd)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            var maplePage = field.AssociationPopup.Control.MaplePage;

            if (isEnd == true)
            {
                // Only the final text is stored, and trimming drops the outer spaces, so " ab " is
                // saved as "ab".
                maplePage.PWValue = text.Trim();
            }
            else
            {
                // A lone "\b" counts as empty input, so the placeholder comes back.
                if (string.IsNullOrEmpty(text) == true || text == "\b")
                {
                    // SetActive is called only when the hierarchy state differs from the one
                    // wanted.
                    if (maplePage.PWLabelText.gameObject.activeInHierarchy == false)
                        maplePage.PWLabelText.gameObject.SetActive(true);

                    if (maplePage.PWValueText.gameObject.activeInHierarchy == true)
                        maplePage.PWValueText.gameObject.SetActive(false);
                }
                else
                {
                    if (maplePage.PWLabelText.gameObject.activeInHierarchy == true)
                        maplePage.PWLabelText.gameObject.SetActive(false);

                    if (maplePage.PWValueText.gameObject.activeInHierarchy == false)
                        maplePage.PWValueText.gameObject.SetActive(true);

                    StringBuilder builder = new StringBuilder();
                    // The mask length follows the untrimmed text, so "ab " shows three asterisks.
                    for (int i = 0; i < text.Length; ++i)
                    {
                        builder.Append("*");
                    }
                    maplePage.PWValueText.SetText(builder.ToString(), false);
                }
            }
        }
    }
}
