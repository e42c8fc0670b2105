/*
 * Switches the pet item info popup into its drop view for the focused pet item. The icon, name,
 * stack count and grade come from the item's client table row. Nothing happens when there is no
 * focus item or when the pet popup's drop button is not active.
 */
using Logic.NConfig;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NItem;
using Logic.NTable.NFlyweight.NItem;
using NBase.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using UnityEngine;
using Swift.Infra;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPet
{
	public class Drop : IHandler
	{
		public Drop()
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
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (item == null)
			{
				return;
			}
			// The focus item must be a pet here; a non-pet item fails the assertion.
			Trace.Assert(false == (null == item.Pet));

			NGameObject.NControl.ItemInfoPopup control = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
			// The drop button's active state gates the handler, so a release while it is inactive
			// changes nothing.
			if( false == control.PetPopupSet.DropButton.IsActive )
			{
				return;
			}
			control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Drop);

			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemTable = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			string iconName = itemTable.IconName;
			string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemTable.Language);

			// The icon is drawn with a custom size argument of 2, and the count uses the item's
			// stack count widened to long.
			control.DropPopup.ItemIcon.SetSpriteCustomSize(iconName, 2);
			control.DropPopup.ItemName.SetText(name);
			control.DropPopup.ItemCount.SetText((long)Logic.NFeature.Item.GetStackCount(item));
			// The grade icon is hidden when the item has no equip data or no grade.
			if (itemTable.Equip.Null || itemTable.Equip.Grade == null)
			{
				control.DropPopup.ItemGrade.Disable();
			}
			else
			{
				control.DropPopup.ItemGrade.Enable();

				ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight gradeRef = itemTable.Equip.Grade;
				control.DropPopup.ItemGrade.SetSprite(gradeRef.IconName.Value);
			}
		}
	}
}
