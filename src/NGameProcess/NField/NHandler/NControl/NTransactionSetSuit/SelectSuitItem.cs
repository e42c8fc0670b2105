namespace NGameProcess.NField.NHandler.NControl.NTransactionSetSuit
{
	/// <summary>
	/// A suit equipment slot pressed (its return key is the slot's UI index): the slot becomes the
	/// focus, and the item worn there, if any, is shown in the item info popup.
	/// </summary>
	public class SelectSuitItem : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NTransactionSet.SuitSlot uiSlot = field.Suit.Control.suit.GetEquipGroupSlot((int)UIBase.NComponent.Static.Instance.Temp.Key);
			if (uiSlot == null)
				return;

			field.Suit.FocusSlotOffset = (byte)uiSlot.Offset;
			foreach (Logic.NFeature.NProperty.Suit.Slot slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
			{
				// The worn item sits in this UI slot when its part is one the slot permits, at the
				// same offset.
				if (slot.Offset != uiSlot.Offset || global::System.Array.IndexOf(uiSlot.PermissionParts, slot.Item.Base.Flyweight.Equip.Parts.Code.Value) < 0)
					continue;

				field.Suit.FocusSuitItem = slot;
				// With the refactored item popup the worn item opens it with the suit's buttons.
				if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
				{
					NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
					openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.SuitBag_Bag, NGameObject.NControl.NItemPopup.Types.ButtonType.SuitBag_Suit_Info, null, true);
					openPopupData.ItemFeature = slot.Item;
					openPopupData.ItemFlyweight = slot.Item.Base.Flyweight;
					NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
					return;
				}
				NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowSuitItem(slot.Item);
				return;
			}
		}
	}
}
