/*
 * Focuses the first box of the four-line megaphone for typing. While the account's chat ban time
 * is later than the current server time, it shows the ban message and stops. Otherwise it marks
 * the first box as selected, sets keyboardOpen, and opens the keyboard with that box's text,
 * passing CallbackInputMegaphone to receive the input.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone
{
    public class FirstInputBoxSelect : NBase.NObject.IHandler
    {
        public FirstInputBoxSelect()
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
            Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBanTimeRecord = Logic.Static.Entity.Account.TimeRecord.ChatBan;
            if (chatBanTimeRecord.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ChatBan_Default");
                return;
            }

            NGameObject.NObject.NField.NControl.Megaphone.InputState nextState;

            NGameObject.NObject.NField.NControl.Megaphone control = NGameObject.NObject.Static.Instance.Field.Megaphone;
            // The switch has only a default case, so the first box is selected whatever the
            // current input state is.
            switch (control.inputState)
            {
                default:
                    nextState = NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxFirst;
                    break;
            }

            control.inputState = nextState;
            control.keyboardOpen = true;

            NGameProcess.NStatic.Keyboard.Open(NGameProcess.NField.NFunction.Megaphone.CallbackInputMegaphone, control.MegaphoneChatValueFirst);
        }
    }
}
