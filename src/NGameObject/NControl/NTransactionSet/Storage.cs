/*
 * Storage window controls: tabs, deposit and withdraw buttons, slot-count text, blinders and the
 * item list. GetListItem returns the row at an index as a StorageSlot, or null when there is no
 * row or the row is of another type.
 */
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet
{
	public class Storage : MonoBehaviour 
	{
		/// <summary>
		/// Enum values follow tab order, and Equip is the default tab.
		/// </summary>
		public enum ETab
		{
			Equip = 0,
			Consume,
			Etc,
			Install,
		}
		
		public static readonly Color YELLOW_SLOTINFO = new Color( 237, 195, 2 );
		public static readonly Color RED_SLOTINFO = Color.red;
		public static readonly ETab DEFAULT_TAB = ETab.Equip;
		
		public string SelectedTabCode { get; set; }
		
		public UIBase.NComponent.CUIText WithdrawalValue;
		public UIBase.NComponent.CUIButton WithdrawalButton;
		public UIBase.NComponent.CUIButton DepositButton;
		public UIBase.NComponent.CUIText SlotInfo;
		public UIBase.NComponent.CUITextDouble SlotInfoDouble;
		public UIBase.NComponent.CUIButton SlotPlusButton;
		
		public UIBase.NComponent.CUIButton WithdrawButton;
		public UIBase.NComponent.CUIButton StoreButton;
		public UIBase.NComponent.CUIButton ConfirmButton;
		public UIBase.NComponent.CUIButton CancelButton;
		public UIBase.NComponent.CUIList ItemList;
		public UIBase.NComponent.CUITab Tab;
		
		public GameObject StorageBlinder;
		public GameObject BagBlinder;
		
		public StorageSlot GetListItem(int index)
		{
			UIBase.NObject.ListItem listItem = ItemList.GetItem(index);
			
			if(null == listItem)
				return null;

			return listItem as StorageSlot;
		}
	}
}
