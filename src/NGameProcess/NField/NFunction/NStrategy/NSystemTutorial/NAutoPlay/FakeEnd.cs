/*
 * Under key AutoPlay_FakeEnd, brings the auto-play popup back and turns off the player character's
 * auto-hunt mark, the reverse of FakeStart.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NAutoPlay
{
    using UnityEngine;

    public class FakeEnd : IStrategy
    {
        public string Type
        {
            get
            {
                return "AutoPlay_FakeEnd";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Skipped entirely unless both the popup and its control exist.
            if ((null != field.AutoPlayPopup) && (null != field.AutoPlayPopup.Control))
            {
                field.AutoPlayPopup.Control.gameObject.SetActive(true);
                field.PC.AutoHuntMark.SetActive(false, field.PC);
            }
        }
    }
}
