/*
 * Closes the toad hammer item selection list on release. Its UI is unloaded through the generic
 * loader, and the field's reference is cleared so the list counts as closed afterwards.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using UI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer.NItemSelect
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
            
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Loader<NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerItemSelect>.Unload(field.UpgradeToadHammerItemSelect);
            // The reference is nulled only after Unload has been given the live object. Swapping
            // the two lines would pass null to the loader.
            field.UpgradeToadHammerItemSelect = null;
        }
    }
}
