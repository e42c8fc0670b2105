/*
 * Shows a jewel's option as a separate name and value on the item popup, but only for consumable
 * and miscellaneous popups. Setting always hides and blanks both texts first, then for those two
 * types shows them again according to enable. Draw calls it with true, and when the item has no
 * jewel data it calls it again with false to hide everything.
 */
using System;
using UnityEngine;
using UIBase.NComponent;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NItemPopup.NPopupSet;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw
{
	public class JewelOptionLabel : IDraw
	{
		#region 생성자
		public JewelOptionLabel()
		{
		}
		#endregion

		#region IDraw
		public bool Setting(Types.PopupType popupType, Popup popup, bool enable)
		{
			// Clearing before the type check means that every call, whatever the popup type,
			// leaves no text from an earlier draw visible.
			popup.PopupSet.JewelOptionLabel.gameObject.SetActive(false);
			popup.PopupSet.JewelOptionLabel.TextJewelOptionLabel.gameObject.SetActive(false);
			popup.PopupSet.JewelOptionLabel.TextJewelOptionValue.gameObject.SetActive(false);

			popup.PopupSet.JewelOptionLabel.TextJewelOptionLabel.SetText(string.Empty);
			popup.PopupSet.JewelOptionLabel.TextJewelOptionValue.SetText(string.Empty);

			if(popupType != Types.PopupType.Consumable
			&& popupType != Types.PopupType.Etc)
				return false;

			popup.PopupSet.JewelOptionLabel.gameObject.SetActive(enable);
			popup.PopupSet.JewelOptionLabel.TextJewelOptionLabel.gameObject.SetActive(enable);
			popup.PopupSet.JewelOptionLabel.TextJewelOptionValue.gameObject.SetActive(enable);

			popup.PopupSet.JewelOptionLabel.TextJewelOptionLabel.SetText(string.Empty);
			popup.PopupSet.JewelOptionLabel.TextJewelOptionValue.SetText(string.Empty);
			return true;
		}
		public void Draw(Types.PopupType popupType, Popup popup, Info info)
		{
			var dirty = Setting(popupType, popup, true);
			if(!dirty)
				return;

			if(info.ItemFlyweight.Jewel.Null)
			{
				Setting(popupType, popup, false);
				return;
			}

			string text = JewelCombine.GetOptionText(info.ItemFlyweight.Jewel.OptionCode.Option);
			// The option text is split around the plus sign, dropping one character on each side:
			// for "Attack + 15" the plus is at index 7, so the label gets "Attack" and the value
			// gets "15".
			int plusIndex = text.IndexOf("+");
			popup.PopupSet.JewelOptionLabel.TextJewelOptionLabel.SetText(text.Substring(0,plusIndex - 1));
			popup.PopupSet.JewelOptionLabel.TextJewelOptionValue.SetText(text.Substring(plusIndex + 2));
		}
		#endregion
	}
}
