/*
 * Submits the four-line megaphone. When the account is not chat banned and at least one of the
 * four boxes has text, it loads the submit popup unless one is already open, handing it the item
 * given at construction. The load callback wires the popup's close and submit handlers and opens
 * it with MegaphoneOpen. This handler leaves the box texts as they are: it neither filters nor
 * shortens them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logic.NFeature;
using Swift.Infra.NLanguage;
using Swift.Infra;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone
{
    public class Submit : NBase.NObject.IHandler
    {
        /// <summary>
        /// Item from the constructor, forwarded to the submit popup and then to the popup's Submit
        /// handler.
        /// </summary>
        private Logic.NFeature.Item FocusItem;

        public Submit(Item focusItem)
        {
            FocusItem = focusItem;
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
            // A ban time later than the current server time means the ban is still running, so
            // submission stops with the ban message.
            if (chatBanTimeRecord.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ChatBan_Default");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.Megaphone megaphone = NGameObject.NObject.Static.Instance.Field.Megaphone;

            bool isFirstBoxEmpty = megaphone.MegaphoneChatValueFirst.Equals(String.Empty);
            bool isSecondBoxEmpty = megaphone.MegaphoneChatValueSecond.Equals(String.Empty);
            bool isThirdBoxEmpty = megaphone.MegaphoneChatValueThird.Equals(String.Empty);
            bool isFourthBoxEmpty = megaphone.MegaphoneChatValueFourth.Equals(String.Empty);

            // Only exactly empty strings count as empty; when all four boxes are, the zero-message
            // popup opens instead.
            if (isFirstBoxEmpty && isSecondBoxEmpty && isThirdBoxEmpty && isFourthBoxEmpty)
            {
                NGameProcess.NField.NFunction.Megaphone.OpenMessageZeroPopup();
                return;
            }

            List<string> words = new List<string>(4);
            words.Add(megaphone.MegaphoneChatValueFirst);
            words.Add(megaphone.MegaphoneChatValueSecond);
            words.Add(megaphone.MegaphoneChatValueThird);
            words.Add(megaphone.MegaphoneChatValueFourth);

            // Stops a second submit popup from being loaded while one is already open.
            if (field.MegaphoneSubmitPopup != null)
                return;

            field.MegaphoneSubmitPopup = Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Load(LoadMegaphoneSubmitUI);
            field.MegaphoneSubmitPopup.FocusItem = FocusItem;
        }

        private static void LoadMegaphoneSubmitUI(NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup objectControl)
        {
            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
            // Requires that the object received is the one stored in Field.MegaphoneSubmitPopup,
            // which the lines below read from.
            Trace.Assert(objectControl == Field.MegaphoneSubmitPopup);

            Field.MegaphoneSubmitPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Close();
            Field.MegaphoneSubmitPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Submit(Field.MegaphoneSubmitPopup.FocusItem);

            NGameObject.NControl.MegaphoneSubmitPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneSubmitPopup.Control;
            control.MegaphoneOpen();
        }
    }
}
