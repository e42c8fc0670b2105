/*
 * A row in the checkout popup's cart list: a check mark, a select button, the icon, name, stack
 * count and price text, plus entry indexes and a Price held for the caller. SetStackCount shows
 * the count only above one and still writes it when hidden, so a 1 stays in the text but is not
 * displayed.
 */
using UnityEngine;

using UIBase.NObject;
using UIBase.NObject.NList;
using UIBase;
using UIBase.NComponent;
using UIBase.NComponent.NList;

using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NCristalShop.NPopup.NItemSelectBuy
{
	public class CristalShopCartListItem : UIListItem 
	{
		public int CristalShopFlyIndex { get; set; }
		public int CristalShopItemFlyIndex { get; set; }
		public GameObject CheckObject;
		public CUIButton BtnSelect;
		public GameObject HaveItemObject;				// 소지갯수 보여줄 오브젝트가 없으면 그냥 미리 셋팅
		public CUISprite ItemIconSprite;
		public CUIText TextItemName;					// 아이템 이름
		public CUIText TextStackCount;					// 실제 아이템의 스텍 카운트
		public CUIText TextPrice;						// 가격 텍스트
        public long Price { get ; set ;}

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
