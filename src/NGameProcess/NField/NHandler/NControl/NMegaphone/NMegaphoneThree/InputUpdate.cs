/*
 * Unity component that reopens the on-screen keyboard for the three-line megaphone. setKeyboard
 * arms it with a target line. Update checks on every frame, and once the keyboard is no longer
 * enabled, it reopens the keyboard with that line's stored text and disarms itself. It does
 * nothing while the three-line megaphone is not loaded or the component is not armed.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone.NMegaphoneThree
{
    public class InputUpdate : MonoBehaviour
    {
        public NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState State;
        public bool InputState = false;

        public void setKeyboard(bool input, NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState state)
        {
            InputState = input;
            State = state;
        }

        void Update()
        {
            NGameObject.NObject.NStatic.Keyboard keyboard = NGameObject.NObject.NStatic.Static.Instance.Keyboard;
            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.MegaphoneThreeLine megaphone = Field.MegaphoneThreeLine;
            if (megaphone == null)
                return;

            if (!InputState)
                return;

            if (!keyboard.IsEnable)
            {
                string value = string.Empty;
                // Only the second and third lines are handled; for any other state, the keyboard
                // reopens with an empty string.
                if (State == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxSecond)
                {
                    value = megaphone.MegaphoneChatValueSecond;
                }
                else if (State == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxThird)
                {
                    value = megaphone.MegaphoneChatValueThird;
                }

                // Disarmed before opening, so each setKeyboard call reopens the keyboard once
                // rather than on every frame.
                InputState = false;
                NGameProcess.NStatic.Keyboard.Open(NGameProcess.NField.NFunction.Megaphone.CallbackInputThreeLine, value);
            }
        }
    }
}
