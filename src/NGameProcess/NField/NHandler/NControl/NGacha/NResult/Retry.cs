/*
 * Retries by opening the gacha confirm popup first and only then closing the result popup; press,
 * long-press and hover do nothing, and no state is kept.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGacha.NResult
{
    public class Retry : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.OpenConfirmPopup();
            NGameProcess.NField.NFunction.Gacha.CloseResultPopup();
        }
    }
}
