/*
 * Closes the gacha shop by calling Gacha.CloseGachaShop on release; the handler keeps no state and
 * its other callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class Close : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.CloseGachaShop();
        }
    }
}
