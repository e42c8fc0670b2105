/*
 * Opens the crystal charge screen through CristalCharge.Open, the same call the fever-buff
 * BuyCrystal handler makes; it keeps no state and ignores press, long-press and hover.
 */
using NGameObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class CristalInfo : NBase.NObject.IHandler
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
            CristalCharge.Open();
        }
    }
}
