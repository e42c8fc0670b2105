/*
 * Fills in an item icon for the direct-upgrade popup: the icon sprite, the grade sprite and the
 * upgrade count.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;

using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

using Logic.NFeature;

namespace NGameObject.NControl.NDirectUpgradePopup
{
	public class DirectUpgradeIcon : MonoBehaviour 
	{
		public CUISprite ItemIcon;					
		public CUISprite ItemGrade;					
		public CUIText ItemUpgrade;					
		public void SetIcon(ref Item item)
		{
			BinaryFlyweight itemFlyweight = item.Base.Flyweight.pair as BinaryFlyweight;

			ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);

			// The grade sprite is hidden when the item has no equip data or no grade.
			if (itemFlyweight.Equip.Null || itemFlyweight.Equip.Grade == null)
			{
				ItemGrade.Disable();
			}
			else
			{
				ItemGrade.Enable();
				ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = itemFlyweight.Equip.Grade;
				ItemGrade.SetSprite(grade.IconName.Value);
			}

			// The count text is only switched on here, when the item's equip count is above zero.
			if (item.Equip.Count > 0)
			{
				ItemUpgrade.gameObject.SetActive(true);
				ItemUpgrade.SetText(item.Equip.Count.ToString()); 
			}
		}
	}
}
