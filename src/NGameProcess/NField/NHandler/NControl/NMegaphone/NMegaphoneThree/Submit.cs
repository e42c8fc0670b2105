/*
 * Submits the three-line megaphone. After the chat ban check and a check that at least one line
 * has text, it runs each line through the slang vocabulary's blacklist replacement, cuts it to the
 * control's maximum length, and writes it back. It then loads the submit popup unless one is
 * already open, handing it the item given at construction. The load callback wires the popup's
 * close and submit handlers and opens it in its three-line layout.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logic.NFeature;
using Swift.Infra.NLanguage;
using Swift.Infra;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone.NMegaphoneThree
{
    public class Submit : NBase.NObject.IHandler
    {
        /// <summary>
        /// Item handed in at construction; it is passed on to the submit popup and from there to
        /// the popup's Submit handler.
        /// </summary>
        private Item focusItem;
        public Submit(Item focusItem)
        {
            this.focusItem = focusItem;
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
            Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBanTimeRecord = Logic.Static.Entity.Account.TimeRecord.ChatBan;
            if (chatBanTimeRecord.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ChatBan_Default");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.MegaphoneThreeLine megaphoneThreeLine = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine;
            NGameObject.NControl.MegaphoneThreeLine control = megaphoneThreeLine.Control;

            // Only an exactly empty string counts as empty, so a line holding just spaces still
            // allows submission.
            bool isFirstBoxEmpty = megaphoneThreeLine.MegaphoneChatValueFirst.Equals(String.Empty);
            bool isSecondBoxEmpty = megaphoneThreeLine.MegaphoneChatValueSecond.Equals(String.Empty);
            bool isThirdBoxEmpty = megaphoneThreeLine.MegaphoneChatValueThird.Equals(String.Empty);

            if (isFirstBoxEmpty && isSecondBoxEmpty && isThirdBoxEmpty)
            {
                NGameProcess.NField.NFunction.Megaphone.OpenMessageZeroPopup();
                return;
            }

            ChattingVocabulary chattingVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
            string resultMessage = String.Empty;

            // The filtered text replaces the stored line before the length check, so the limit
            // applies to the text after replacement.
            chattingVocabulary.ReplaceBlackList(megaphoneThreeLine.MegaphoneChatValueFirst, out resultMessage);
            megaphoneThreeLine.MegaphoneChatValueFirst = resultMessage;

            resultMessage = String.Empty;
            // For example, with MaxMessageLength 20, a 25-character line keeps its first 20
            // characters, while a line of 20 or fewer is left as it is.
            if (control.MaxMessageLength < megaphoneThreeLine.MegaphoneChatValueFirst.Length)
            {
                megaphoneThreeLine.MegaphoneChatValueFirst = megaphoneThreeLine.MegaphoneChatValueFirst.Substring(0, control.MaxMessageLength);
            }

            chattingVocabulary.ReplaceBlackList(megaphoneThreeLine.MegaphoneChatValueSecond, out resultMessage);
            megaphoneThreeLine.MegaphoneChatValueSecond = resultMessage;

            resultMessage = String.Empty;
            if (control.MaxMessageLength < megaphoneThreeLine.MegaphoneChatValueSecond.Length)
            {
                megaphoneThreeLine.MegaphoneChatValueSecond = megaphoneThreeLine.MegaphoneChatValueSecond.Substring(0, control.MaxMessageLength);
            }

            chattingVocabulary.ReplaceBlackList(megaphoneThreeLine.MegaphoneChatValueThird, out resultMessage);
            megaphoneThreeLine.MegaphoneChatValueThird = resultMessage;

            resultMessage = String.Empty;
            if (control.MaxMessageLength < megaphoneThreeLine.MegaphoneChatValueThird.Length)
            {
                megaphoneThreeLine.MegaphoneChatValueThird = megaphoneThreeLine.MegaphoneChatValueThird.Substring(0, control.MaxMessageLength);
            }

            List<string> words = new List<string>(3);
            words.Add(megaphoneThreeLine.MegaphoneChatValueFirst);
            words.Add(megaphoneThreeLine.MegaphoneChatValueSecond);
            words.Add(megaphoneThreeLine.MegaphoneChatValueThird);

            // This check comes after the lines are rewritten, so the filtered and shortened text
            // is stored even when a popup is already open and nothing else happens.
            if (field.MegaphoneSubmitPopup != null)
                return;

            // FocusItem is set on the popup after Load returns, and the callback reads it back
            // through Field.MegaphoneSubmitPopup.
            field.MegaphoneSubmitPopup = Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Load(LoadMegaphoneThreeLineSubmitUI);
            field.MegaphoneSubmitPopup.FocusItem = focusItem;
        }

        private static void LoadMegaphoneThreeLineSubmitUI(NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup objectControl)
        {
            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
            // Requires that the object received is the one stored in Field.MegaphoneSubmitPopup,
            // since the lines below reach the popup through that field.
            Trace.Assert(objectControl == Field.MegaphoneSubmitPopup);

            Field.MegaphoneSubmitPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Close();
            Field.MegaphoneSubmitPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Submit(Field.MegaphoneSubmitPopup.FocusItem);

            NGameObject.NControl.MegaphoneSubmitPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneSubmitPopup.Control;
            // ThreeLineOpen is the three-line counterpart of the MegaphoneOpen call made by the
            // four-line Submit.
            control.ThreeLineOpen();
        }
    }
}
