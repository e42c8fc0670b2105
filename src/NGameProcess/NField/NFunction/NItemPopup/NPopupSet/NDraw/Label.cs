/*
 * Shows a masterpiece label line on equipment, cash-equipment, pet and pet-equipment popups.
 * Setting hides the line and shows it again only for those types. Draw then hides it unless both
 * the item instance and its table entry carry masterpiece label data.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw
{
	public class Label : IDraw
	{
		#region 생성자
		public Label()
		{
		}
		#endregion

		#region IDraw
		public bool Setting(Types.PopupType popupType, Popup popup, bool enable)
		{
			popup.PopupSet.Label.gameObject.SetActive(false);

			if(popupType != Types.PopupType.Equip
			&& popupType != Types.PopupType.EquipCash
			&& popupType != Types.PopupType.Pet
			&& popupType != Types.PopupType.PetEquip)
				return false;

			popup.PopupSet.Label.gameObject.SetActive(enable);
			return true;
		}
		public void Draw(Types.PopupType popupType, Popup popup, Info info)
		{
			var dirty = Setting(popupType, popup, true);
			if(!dirty)
				return;

			// A missing link anywhere in this chain, from the item instance down to the
			// masterpiece entry, hides the line instead of showing a half-filled label.
			if(info.ItemFeature == null
			|| info.ItemFeature.Equip == null
			|| info.ItemFeature.Equip.LabelFlyweight == null
			|| info.ItemFlyweight.Equip.Null
			|| info.ItemFlyweight.Equip.MasterPiece.Null)
			{
				Setting(popupType, popup, false);
				return;
			}

			var labelFlyweight = info.ItemFeature.Equip.LabelFlyweight;
			var value = labelFlyweight.Language.Value;

			// The caption and the label name are both localized keys, and the name key comes from
			// the label flyweight.
			var labelText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_MasterPiece_Label");
			var labelName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(value);
			popup.PopupSet.Label.SetText(labelText + " : ",labelName,true);
		}
		#endregion
	}
}
