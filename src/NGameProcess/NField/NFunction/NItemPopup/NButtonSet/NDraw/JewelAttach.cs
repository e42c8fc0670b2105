/*
 * Shows the jewel attach button only for Consumable popups whose item has jewel data and comes
 * from SuitBag_Bag contents, attaching a BtnJewelAttach handler, and otherwise hides it again
 * through Setting(false). Only the button's game object is toggled, and the handler is set on the
 * button reference itself rather than on an inner Button.
 */
using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class JewelAttach : IDraw
	{
		public JewelAttach()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnJewelAttach.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Consumable != popupType)
			{
				return false;
			}

			popup.ButtonSet.BtnJewelAttach.gameObject.SetActive(enable);

			return true;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}
			
			if (info.ItemFlyweight.Jewel.Null)
			{
				Setting(popupType, popup, false);

				return;
			}

			if (NGameObject.NControl.NItemPopup.Types.ContentsType.SuitBag_Bag != info.ContentsType)
			{
				Setting(popupType, popup, false);

				return;
			}

			popup.ButtonSet.BtnJewelAttach.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnJewelAttach(info);
		}
	}
}
