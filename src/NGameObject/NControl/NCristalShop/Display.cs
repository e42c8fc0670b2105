/*
 * Manages the crystal shop's item display; Init empties the list and resets the move-to-cart
 * failure popup.
 */
using System.Collections.Generic;
using UIBase.NObject;
using UnityEngine;
using Logic.NTable.NFlyweight.NItem;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using NGameObject.NControl.NCristalShop.NPopup;
using NGameObject.NControl.NCristalShop.NDisplay;

namespace NGameObject.NControl.NCristalShop
{
	public class Display : MonoBehaviour
	{
		public int MainTabType { get; set; }
		public int SubTabType { get; set; }

		public GameObject CristalShopListObject;
		public CUIListNew CristalShopList;
		public GameObject BlankPageObject;
		public CUITab Tab;
		public CUIButton BtnCristalCharge;
		public List<MainTab> MainTabList;

		public MoveCartFail PopupMoveCartFail;
	
		public void RemoveAll()
		{
			// Destroys each entry's GameObject, then clears the list so it keeps no references to
			// them; Unity performs the destruction at the end of the frame.
			for (int i = 0; i < this.CristalShopList.ListItem.Count; i++)
			{
				var item = this.CristalShopList.ListItem[i];
				Destroy(item.Item.gameObject);
			}

			this.CristalShopList.ListItem.Clear();

		}
		public void Init()
		{
			this.RemoveAll();
			this.PopupMoveCartFail.Init();
		}

    }
}
