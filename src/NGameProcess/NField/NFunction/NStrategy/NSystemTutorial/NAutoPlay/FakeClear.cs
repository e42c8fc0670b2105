/*
 * Under key AutoPlay_FakeClear, shows the auto-play popup again and hides the auto-hunt mark on
 * the player character, undoing FakeStart's two toggles.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NAutoPlay
{
    using UnityEngine;

    public class FakeClear : IStrategy
    {
        public string Type
        {
            get
            {
                return "AutoPlay_FakeClear";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Does nothing when the popup or its control is not loaded.
            if ((null != field.AutoPlayPopup) && (null != field.AutoPlayPopup.Control))
            {
                field.AutoPlayPopup.Control.gameObject.SetActive(true);
                field.PC.AutoHuntMark.SetActive(false, field.PC);
            }
        }
    }
}
