using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw
{
	/// <summary>
	/// Shows the potential section, where the appraisal plays, for equipment whose table row has a
	/// potential; a sealed one shows its destroyed icon there.
	/// </summary>
	public class Potential : IDraw
	{
		#region IDraw
		public bool Setting(Types.PopupType popupType, Popup popup, bool enable)
		{
			// Hidden up front so a popup type this drawer does not handle never keeps a previous
			// item's section.
			popup.PopupSet.Potential.gameObject.SetActive(false);

			if(popupType != Types.PopupType.Equip
			&& popupType != Types.PopupType.EquipCash
			&& popupType != Types.PopupType.Pet
			&& popupType != Types.PopupType.PetEquip)
				return false;

			popup.PopupSet.Potential.gameObject.SetActive(enable);
			return true;
		}
		public void Draw(Types.PopupType popupType, Popup popup, Info info)
		{
			var dirty = Setting(popupType, popup, true);
			if(!dirty)
				return;

			if(info.ItemFeature == null
			|| info.ItemFeature.Equip == null
			|| info.ItemFlyweight.Equip.Null
			|| info.ItemFlyweight.Equip.Potential.Null)
			{
				Setting(popupType, popup, false);
				return;
			}

			popup.PopupSet.Potential.DestroyedIcon.SetActive(info.ItemFeature.Equip.IsSealed);
		}
		#endregion
	}
}
