/*
 * Opens the restore popup for the item focused in the item info popup, but only when that item is
 * equipment that is sealed; otherwise releasing the button does nothing.
 */
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
	public class Restore : IHandler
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
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;

			if (item == null)
			{
				return;
			}

			// A null Equip means the item is not equipment, so nothing opens.
			if (item.Equip == null || false == item.Equip.IsSealed)
			{
				return;
			}

			NGameProcess.NField.NFunction.StarforceUpgrade.OpenRestorePopup();
		}
    }
}
