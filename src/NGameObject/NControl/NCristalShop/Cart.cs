/*
 * Holds the crystal shop cart: the CartData list of chosen shop entries and their item flyweights,
 * the slot and preview views, and the buy buttons. ChangeButton swaps the enabled and disabled buy
 * buttons by whether the list is empty. Close resets the preview and the list unless a direct buy
 * flag is set.
 */
using NGameObject.NControl.NCristalShop.NCart;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NCristalShop
{
	public class Cart : MonoBehaviour
	{
		public CUIText TextMyCash;
		public CUIButton BtnCashBuy;
		public CUIText TextTotalCost;

		public CUIButton BtnBuyEnable;
		public GameObject BtnBuyDisableObject;

		public List<CartSlot> CartSlotList;
		public Preview Preview;

		public List<CartData> CartDataList = new List<CartData>();

		bool directBuy = false;

		public bool DirectBuy
		{
			get
			{
				return this.directBuy;
			}
			set
			{
				this.directBuy = value;
			}
		}

		public void Close()
		{
			// After a direct buy, Close only clears the flag and keeps the preview and the cart
			// list; a second Close then clears them.
			if (this.DirectBuy == true)
			{
				this.DirectBuy = false;
				return;
			}

			this.Preview.Close();
			this.CartDataList.Clear();
		}

		public void ChangeButton()
		{
			if (this.CartDataList.Count <= 0)
			{
				this.BtnBuyEnable.gameObject.SetActive(false);
				this.BtnBuyDisableObject.SetActive(true);
			}
			else
			{
				this.BtnBuyEnable.gameObject.SetActive(true);
				this.BtnBuyDisableObject.SetActive(false);
			}
		}
		/// <summary>
		/// Pairs a crystal shop entry index with the item flyweight it sells.
		/// </summary>
		public class CartData
		{
			public int cristalShopFlyIndex;
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFly;

			public CartData(int cristalShopFlyIndex, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFly)
			{
				this.cristalShopFlyIndex = cristalShopFlyIndex;
				this.ItemFly = ItemFly;
			}
		}
	}
}
