/*
 * Picks one main option to headline an equipment or pet popup. A main-option entry qualifies when
 * it has a label entry, is not a description and has a non-zero combined value, and the largest
 * combined value wins. The label shows that option's main-option display name and its value
 * formatted by value type. If nothing qualifies, the label is hidden.
 */
using System;
using UnityEngine;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NControl.NItemPopup;
using NGameProcess.NField.NFunction.NItemPopup.NPopupSet;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NData.NOptionData;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw
{
	public class MainOptionLabel : IDraw
	{
		#region 생성자
		public MainOptionLabel()
		{
		}
		#endregion

		#region IDraw
		public bool Setting(Types.PopupType popupType, Popup popup, bool enable)
		{
			popup.PopupSet.MainOptionLabel.gameObject.SetActive(false);

			if(popupType != Types.PopupType.Equip
			&& popupType != Types.PopupType.EquipCash
			&& popupType != Types.PopupType.Pet
			&& popupType != Types.PopupType.PetEquip)
				return false;

			popup.PopupSet.MainOptionLabel.gameObject.SetActive(enable);
			return true;
		}
		public void Draw(Types.PopupType popupType, Popup popup, Info info)
		{
			var dirty = Setting(popupType, popup, true);
			if(!dirty)
				return;

			ValueData selectedMainOptionData = null;
			string mainOptionValue = string.Empty;
			// Starting at -1 with a strict greater-than means only values of 1 or more can win,
			// and on a tie the entry met first in the tree is kept.
			int maxValue = -1;
			var flyweightContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			foreach(var item in info.MainOptionTree)
			{
				var optionData = item.Value;
				var mainOptionLabel = flyweightContainer.Search(item.Key) as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
				if(mainOptionLabel == null)
					continue;
				if(optionData.Type == EDataType.Description)
					continue;
				var option = optionData as ValueData;
				if(option.CombineValue == 0)
					continue;
				if(option.CombineValue > maxValue)
				{
					selectedMainOptionData = option;
					mainOptionValue = mainOptionLabel.ItemInfoMainOption.Value;
					maxValue = option.CombineValue;
				}
			}
			// Nothing qualified, so the label is hidden.
			if(selectedMainOptionData == null)
			{
				popup.PopupSet.MainOptionLabel.gameObject.SetActive(false);
				return;
			}

			string optionValue = string.Empty;
			// Any other value type leaves the value text empty while the name still shows.
			if(selectedMainOptionData.ValueType == EValueDataType.Integer)
			{
				optionValue = selectedMainOptionData.CombineValue.ToString();
			}
			else if(selectedMainOptionData.ValueType == EValueDataType.Percent)
			{
				// Percent values are stored in hundredths and rounded to one decimal: 1234 becomes
				// 12.34 and is shown as "12.3%".
				double value = Math.Round(selectedMainOptionData.CombineValue * (double).01f,1);
				optionValue = (value) + "%";
			}
			else if(selectedMainOptionData.ValueType == EValueDataType.Permill)
			{
				// Per-mille values are stored in thousandths and also shown with a percent sign:
				// 1234 becomes 1.234 and is shown as "1.2%".
				double value = Math.Round(selectedMainOptionData.CombineValue * (double).001f,1);
				optionValue = (value) + "%";
			}

			popup.PopupSet.MainOptionLabel.SetText(mainOptionValue, optionValue);
		}
		#endregion
	}
}
