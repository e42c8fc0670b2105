/*
 * Focuses the second box of the four-line megaphone for typing. A chat ban time later than the
 * current server time stops it with the ban message. Otherwise it marks the second box as
 * selected, sets keyboardOpen, and opens the keyboard with that box's text, passing
 * CallbackInputMegaphone to receive the input.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone
{
    public class SecondInputBoxSelect : NBase.NObject.IHandler
    {
        public SecondInputBoxSelect()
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

            // With only a default case, the switch selects the second box whatever the current
            // input state is.
            switch (control.inputState)
            {
                default:
                    nextState = NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxSecond;
                    break;
            }

            control.inputState = nextState;
            control.keyboardOpen = true;

            NGameProcess.NStatic.Keyboard.Open(NGameProcess.NField.NFunction.Megaphone.CallbackInputMegaphone, control.MegaphoneChatValueSecond);
        }
    }
}
