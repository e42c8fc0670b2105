/*
 * Shows the register button for Consumable popups only when the item is in SuitBag_Bag contents
 * and has a quick slot place other than None, and then attaches a BtnRegist handler built from the
 * item info.
 */
using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class Regist : IDraw
	{
		public Regist()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnRegist.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Consumable != popupType)
			{
				return false;
			}

			popup.ButtonSet.BtnRegist.gameObject.SetActive(enable);

			return true;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}
			
			// This is exactly the condition under which the rate info button stays shown, so for a
			// Consumable popup at most one of the two buttons remains visible.
			if (false == info.ItemFlyweight.MasterPieceItem.Null || (info.ItemFlyweight.RandomBox.Null == false && info.ItemFlyweight.RandomBox.invisibleProbabilityInfo == false))
			{
				Setting(popupType, popup, false);

				return;
			}

			if (NGameObject.NControl.NItemPopup.Types.ContentsType.SuitBag_Bag != info.ContentsType)
			{
				Setting(popupType, popup, false);

				return;
			}

			// A QuickSlotPlace of None hides the button.
			if (Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None == info.ItemFlyweight.QuickSlotPlace)
			{
				Setting(popupType, popup, false);

				return;
			}

			popup.ButtonSet.BtnRegist.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnRegist(info);
		}
	}
}
