/*
 * Closes the gacha result popup with Gacha.CloseResultPopup on release and opens nothing else,
 * unlike Retry, which first opens the confirm popup.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGacha.NResult
{
    public class Confirm : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.CloseResultPopup();
        }
    }
}
