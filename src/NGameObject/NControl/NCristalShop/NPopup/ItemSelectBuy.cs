/*
 * Cart checkout popup: the list of chosen items, the payment total, the crystals owned and left
 * over, and the child popups for buying, confirming, failure, success and too few crystals. Init
 * resets every child popup, hides it, zeroes the amounts and empties the cart list; SetRemainCash
 * writes the amount left over.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;

using ClientLogic.Table.NFlyweight.NLanguage;


namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class ItemSelectBuy : MonoBehaviour 
	{
		public CristalNotEnough PopupCristalNotEnough;
		public ItemBuy PopupItemBuy;
		public ItemBuyConfirm PopupItemBuyConfirm;
		public ItemBuyFail PopupItemBuyFail;
		public ItemBuySuccess PopupItemBuySuccess;
		public long PaymentCash { get; set; }
		public CUIText TextPaymentCash;             // 현재 고른 제품의 총 결제 금액
		public CUIText TextMyCash;                  // 나의 보유 크리스탈
		public CUIText TextRemainCash;              // 나의 보유 크리스탈에서 총 결제 금액을 뺀 잔여 크리스탈
		public CUIButton BtnBuy;
		public GameObject BtnBuyDisableObject;
		public CUIButton BtnClose;
		public CUIListNew CartList;

		public void SetRemainCash(long remainCash)
		{
			Language.BinaryFlyweight popupiteminformation_description6 = Language.Static.Instance.Container.SearchCode("UI_CashShop_Popup_ItemSelectBuy_RemainCash_Cash");

			string stringRemainCash;

			// n0 formats with group separators and no decimals under the current culture, for
			// example -1500 as -1,500; a negative amount gets the FF0000 color prefix and any
			// other gets 666666.
			stringRemainCash = string.Format("{0:n0}", remainCash);

			if (0 > remainCash)
			{
				TextRemainCash.SetText("[FF0000]" + stringRemainCash);
			}
			else
			{
				TextRemainCash.SetText("[666666]" + stringRemainCash);
			}
		}

		public void Init()
		{
			this.PopupCristalNotEnough.Init();
			this.PopupItemBuy.Init();
			this.PopupItemBuyConfirm.Init();
			this.PopupItemBuyFail.Init();
			this.PopupItemBuySuccess.Init();

			this.PopupCristalNotEnough.gameObject.SetActive(false);
			this.PopupItemBuy.gameObject.SetActive(false);
			this.PopupItemBuyConfirm.gameObject.SetActive(false);
			this.PopupItemBuyFail.gameObject.SetActive(false);
			this.PopupItemBuySuccess.gameObject.SetActive(false);

			PaymentCash = 0;
			TextPaymentCash.SetText(PaymentCash);
			TextMyCash.SetText("0");
			TextRemainCash.SetText("0");

			for (int i = 0; i < CartList.ListItem.Count; i++)
			{
				UIBase.NComponent.NList.ListItem listItem = CartList.ListItem[i];
				// Each row object is destroyed before the list is cleared, so no row stays behind
				// in the scene.
				Destroy(listItem.Item.gameObject);
			}

			CartList.ListItem.Clear();
		}
	}
}
