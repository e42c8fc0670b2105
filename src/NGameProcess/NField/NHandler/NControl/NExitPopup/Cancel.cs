/*
 * Handles the exit popup's cancel button: on release it closes the popup through ExitPopup.Close,
 * and the press, hover and long-press events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NExitPopup
{
    using NBase.NObject;
    using NGameObject;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class Cancel : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.ExitPopup.Close();
        }
    }
}
