/*
 * Shows, positions and wires the drop button of an item popup for three popup types. Setting first
 * hides the button and its inner button, then, for Etc, Consumable or Box, re-shows them according
 * to the enable flag and moves them to that type's stored layout (default, A or C). Draw uses
 * Setting's result as a gate before attaching a BtnDrop handler built from the item info and
 * enabling the button.
 */
using Swift;

using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class Drop_A_Type : IDraw
	{
		public Drop_A_Type()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			// Hiding first means any unmatched type, which returns false, leaves both objects
			// hidden.
			popup.ButtonSet.BtnDrop_A_Type.gameObject.SetActive(false);
			popup.ButtonSet.BtnDrop_A_Type.Button.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Etc == popupType)
			{
				setting(popup, popup.ButtonSet.BtnDrop_A_Type.Setting_Default_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Consumable == popupType)
			{
				setting(popup, popup.ButtonSet.BtnDrop_A_Type.Setting_A_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Box == popupType)
			{
				setting(popup, popup.ButtonSet.BtnDrop_A_Type.Setting_C_Type, enable);

				return true;
			}

			return false;
		}

		private void setting(Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
		{
			popup.ButtonSet.BtnDrop_A_Type.gameObject.SetActive(enable);
			popup.ButtonSet.BtnDrop_A_Type.Button.gameObject.SetActive(enable);

			// Only x and y are replaced; z keeps its current value.
			Vector3 localPosition = popup.ButtonSet.BtnDrop_A_Type.transform.localPosition;
			localPosition.x = setting.PosX;
			localPosition.y = setting.PosY;
			popup.ButtonSet.BtnDrop_A_Type.transform.localPosition = localPosition;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}

			popup.ButtonSet.BtnDrop_A_Type.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnDrop(info);
			popup.ButtonSet.BtnDrop_A_Type.Button.SetState(true, true);
		}
	}
}
