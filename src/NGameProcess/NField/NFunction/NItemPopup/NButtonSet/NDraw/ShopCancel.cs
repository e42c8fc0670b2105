/*
 * Shows and positions the cancel button of an item popup for eight popup types over four layouts,
 * and gives it a BtnClose handler built from the item info. Setting hides the button and its inner
 * button first, so any other type returns false and leaves it hidden; Draw attaches the handler
 * only when Setting succeeded.
 */
using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class ShopCancel : IDraw
	{
		public ShopCancel()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnShopCancel.gameObject.SetActive(false);
			popup.ButtonSet.BtnShopCancel.Button.gameObject.SetActive(false);

			// Equip, Pet and PetEquip share the default layout, matching the buy button's
			// grouping.
			if (NGameObject.NControl.NItemPopup.Types.PopupType.Equip == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Pet == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopCancel.Setting_Default_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopCancel.Setting_A_Type, enable);

				return true;
			}

			// Consumable and Etc share layout B; Box and Package share layout C.
			if (NGameObject.NControl.NItemPopup.Types.PopupType.Consumable == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Etc == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopCancel.Setting_B_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Box == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Package == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopCancel.Setting_C_Type, enable);

				return true;
			}

			return false;
		}

		private void setting(Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
		{
			popup.ButtonSet.BtnShopCancel.gameObject.SetActive(enable);
			// Visibility follows enable, but unlike the buy button the inner button's enabled
			// state is not set here.
			popup.ButtonSet.BtnShopCancel.Button.gameObject.SetActive(enable);

			Vector3 localPosition = popup.ButtonSet.BtnShopCancel.transform.localPosition;
			localPosition.x = setting.PosX;
			localPosition.y = setting.PosY;
			popup.ButtonSet.BtnShopCancel.transform.localPosition = localPosition;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}

			// No SetState call follows, so the inner button keeps whatever enabled state it
			// already had.
			popup.ButtonSet.BtnShopCancel.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.BtnClose(info);
		}
	}
}
