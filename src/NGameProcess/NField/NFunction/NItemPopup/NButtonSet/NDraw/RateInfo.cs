/*
 * Shows the rate info button for Consumable popups and keeps it only when the item has
 * MasterPieceItem data, or has RandomBox data whose probability info is not marked invisible.
 */
using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class RateInfo : IDraw
	{
		public RateInfo()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnRateInfo.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Consumable != popupType)
			{
				return false;
			}

			popup.ButtonSet.BtnRateInfo.gameObject.SetActive(enable);

			return true;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}
			
			if (info.ItemFlyweight.MasterPieceItem.Null)
			{
				// Reached only without MasterPieceItem data; then a missing random box or an
				// invisible flag hides the button.
				if (info.ItemFlyweight.RandomBox.Null || info.ItemFlyweight.RandomBox.invisibleProbabilityInfo)
				{
					Setting(popupType, popup, false);

					return;
				}
			}

			// This handler takes no item info.
			popup.ButtonSet.BtnRateInfo.Handler = new NHandler.NControl.NItemPopup.NButtonSet.BtnRateInfo();
		}
	}
}
