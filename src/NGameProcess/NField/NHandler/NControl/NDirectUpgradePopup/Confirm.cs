/*
 * Confirm button of the direct-upgrade popup; it is built with an item, and on release it calls
 * Common.Handle_Confirm, which receives no arguments from here.
 */
using NBase.NObject;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NDirectUpgrade;

namespace NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup
{
    public class Confirm : IHandler
    {
        Item selectItem;

        public Confirm(Item selectItem)
        {
            this.selectItem = selectItem;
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
            NFunction.NDirectUpgrade.Common.Handle_Confirm();
        }
    }
}
