/*
 * Reads the item info popup stored on the shared Field, runs the equip checks on its focused item,
 * and sends a bag-to-suit move request; the first check that fails shows its message and stops.
 * The popup is torn down only on that send path, so every refusal and the sub-slot picker leave it
 * open.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
	using NGameProcess.NField.NFunction.NUI;

	/// <summary>
	/// Equips the focused bag item after the class, gender and level checks; rings and pendants go
	/// to the sub-slot picker instead. The info popup closes once the move request is sent.
	/// </summary>
	public class Equip : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NFeature.Item item = field.ItemInfoPopup.FocusItem;
			if (item == null)
				return;

			if (item.Equip != null && item.Equip.IsSealed)
			{
				SystemMessage.Notify("Item_DestroyedItem");
				return;
			}

			if (item.Base.Flyweight.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, item.Base.Flyweight) == false)
			{
				SystemMessage.Notify("Item_InValidClassCondition");
				return;
			}

			// A null gender reference puts no gender limit on the item.
			if (item.Base.Flyweight.Equip.GenderRef != null && item.Base.Flyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender) == false)
			{
				SystemMessage.Notify("Item_InValidGenderCondition");
				return;
			}

			// The level-reduction option lowers the requirement by its value.
			int decrease = Logic.Static.Entity.User.Property.Battler.Option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel);
			// Example: a level-30 item, a player at level 25 and a reduction of 5 gives 30 > 30,
			// which is false, so the item passes.
			if (item.Base.Flyweight.Equip.Level > Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value + decrease)
			{
				SystemMessage.Notify("Item_InValidLevelCondition");
				return;
			}

			string slot = item.Base.Flyweight.Equip.Parts.Code.Value;
			if (slot == "Ring" || slot == "Ring_Cash" || slot == "Pendant")
			{
				BagSubEquipPopup.Open(item);
				return;
			}

			// A vehicle item is refused while the battler is not enabled.
			if (item.Base.Flyweight.Vehicle.Null == false && Logic.Static.Entity.User.Property.Battler.IsEnable == false)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}

			Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(item.Base.ItemNo, 0);

			field.ItemInfoPopup.Control.Disable();
			field.ItemInfoPopup.FocusItem = null;
			// Unload is given the popup before the field's reference is set to null on the next
			// line.
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
		}
	}
}
