/*
 * Handles release of a pet equip button. Unless a pending message key is set, it stores a pet
 * slot-select request with this button's slot type in the shared popup data and opens the pet
 * slot-select inner popup.
 */
using System;
using ClientLogic.Table.NFlyweight.NMessage;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info
{
	public class BtnEquip_Pet : NBase.NObject.IHandler
	{
		/// <summary>
		/// Slot type fixed at construction and passed to each PetSlotSelectData this button
		/// creates.
		/// </summary>
		private NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType slotType;
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnEquip_Pet(NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType slotType, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.slotType = slotType;
			this.info = info;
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
			
			// A null or empty key lets the flow continue; any other value is shown as a message
			// and stops it.
			String key = (String)UIBase.NComponent.Static.Instance.Temp.Key;
			if(string.IsNullOrEmpty(key) == false)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(key);
				return;
			}

			NGameObject.NControl.NItemPopup.NData.ContentsData.PetSlotSelectData contentsData = new NGameObject.NControl.NItemPopup.NData.ContentsData.PetSlotSelectData(this.slotType);
			// This replaces the contents data on the shared info before Open, and Open receives
			// that same info.
			this.info.SetContentsData(contentsData);

			//빈슬롯 선택창 오픈
			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetSlotSelectPopup, info);
		}
	}
}
