/*
 * Handles release of a pet equipment button in the same way as the pet equip button: a pending
 * message key blocks it, otherwise a slot-select request carrying this button's slot type is
 * stored in the popup data and the pet slot-select inner popup opens.
 */
using System;
using ClientLogic.Table.NFlyweight.NMessage;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info
{
	public class BtnEquip_PetEquip : NBase.NObject.IHandler
	{
		/// <summary>
		/// Slot type fixed at construction and passed to each PetSlotSelectData this button
		/// creates.
		/// </summary>
		private NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType slotType;
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnEquip_PetEquip(NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType slotType, NGameObject.NControl.NItemPopup.NData.Info info)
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
			if (string.IsNullOrEmpty(key) == false)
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
