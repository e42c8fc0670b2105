/*
 * Focuses the first line of the three-line megaphone for typing. A chat ban time later than the
 * current server time stops it with the ban message. Otherwise it marks the first line as selected
 * and opens the keyboard with that line's text, passing CallbackInputThreeLine to receive the
 * input.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone.NMegaphoneThree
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

            NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState nextState;

            NGameObject.NObject.NField.NControl.MegaphoneThreeLine control = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine;
            // With only a default case, the switch selects the first line whatever the current
            // input state is.
            switch (control.inputState)
            {
                default:
                    nextState = NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxFirst;
                    break;
            }

            control.inputState = nextState;
            NGameProcess.NStatic.Keyboard.Open(NGameProcess.NField.NFunction.Megaphone.CallbackInputThreeLine, control.MegaphoneChatValueFirst);
        }
    }
}
