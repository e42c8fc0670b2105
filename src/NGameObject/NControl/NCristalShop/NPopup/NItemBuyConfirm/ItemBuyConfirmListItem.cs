/*
 * A row in the purchase confirmation list with icon, name and stack count, plus an index set by
 * the caller. SetStackCount shows the count only above one, for example 2 shown and 1 hidden, yet
 * always writes the text.
 */
using UnityEngine;
using UIBase.NObject;
using UIBase.NObject.NList;
using UIBase;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NCristalShop.NPopup.NItemBuyConfirm
{
	public class ItemBuyConfirmListItem : UIListItem 
	{
		public int ItemSelectBuyIndex {get; set; }
		public CUISprite ItemIconSprite;
		public CUIText TextStackCount;				// 실제 아이템의 스텍 카운트
		public CUIText TextItemName;				// 실제 아이템의 이름

		public void SetStackCount(int stackCount)
		{
			if(1 < stackCount)
			{
				TextStackCount.gameObject.SetActive(true);
				TextStackCount.SetText(stackCount);
			}
			else
			{
				TextStackCount.gameObject.SetActive(false);
				TextStackCount.SetText(stackCount);
			}
		}
	}
}
