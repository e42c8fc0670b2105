/*
 * Handles release of a shop tab button: it reads the chosen tab from the shared UI Temp key,
 * clears the selection mark on every bag slot currently shown, then passes the tab to the item
 * shop's ChangeTab.
 */
using UnityEngine;
using UIBase;
using UIBase.NObject.NList;

using NGameObject;

//상점의 탭을 변경합니다.
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop
{
	public class ChangeTab : NBase.NObject.IHandler
	{
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp()
		{
			// The key is converted through int into the shop tab enum, so its value must match an
			// ETab member.
			NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab = (NGameObject.NControl.NTransactionSet.ItemShop.ETab)(int)UIBase.NComponent.Static.Instance.Temp.Key;

			foreach (UIListItem item in NGameObject.NObject.Static.Instance.Field.Bag.Control.bag.ItemList.DraggablePanel.ShownList)
			{
				NGameObject.NControl.NTransactionSet.BagSlot bagSlot = item.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>();
				bagSlot.SelectMark.SetActive(false);
			}

			NGameProcess.NField.NFunction.NTransactionSet.NItemShop.ItemShop.ChangeTab(eTab);
		}
	}
}
