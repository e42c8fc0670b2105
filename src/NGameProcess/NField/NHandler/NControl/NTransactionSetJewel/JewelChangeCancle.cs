/*
 * Closes the jewel change popup when its cancel control is released; the other input events are
 * ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NBase.NObject;


    public class JewelChangeCancle : NBase.NObject.IHandler
    {
        public JewelChangeCancle()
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
            NGameProcess.NField.NFunction.Jewel.CloseJewelChangePopup();
        }
    }
}
