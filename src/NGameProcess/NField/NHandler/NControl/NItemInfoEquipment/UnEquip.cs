/*
 * Moves the focused suit item back to the bag through a CQ_MoveFromSuitToBag command, then closes
 * the item info popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
	using Logic.NPerform.NGame.NItem;
	
	using NGameProcess.NField.NFunction;
	
	using UnityEngine;
	
	public class UnEquip : NBase.NObject.IHandler
	{
		public UnEquip()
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
			// Do.
            Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (item == null)
				return;
			
			// Vehicle items can only be unequipped while the battler is enabled; otherwise the tap
			// does nothing and shows no message.
			if (!item.Base.Flyweight.Vehicle.Null && !Logic.Static.Entity.User.Property.Battler.IsEnable)
				return;
			
       		// ItemNo is read before FocusItem is cleared below, since the command needs it and the
       		// popup is torn down right after the request runs.
       		ulong ItemNo  = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem.Base.ItemNo;
			Logic.NPerform.ICommand Request = new CQ_MoveFromSuitToBag(ItemNo);
			Request.Execute ();
			
			NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
			NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem = null;
			
			NGameObject.NObject.Field     field     = NGameObject.NObject.Static.Instance.Field;
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
		
			field.ItemInfoPopup = null;
		}
	}
}
