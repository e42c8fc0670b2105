/*
 * Decides whether the equip button of an item popup is shown, where it sits and whether it can be
 * pressed. Setting hides the button, then shows it at the default layout for Equip, Pet and
 * PetEquip popups or at the A layout for EquipCash. Draw gates on that result and dispatches by
 * type to one of three helpers. Each helper starts by disabling the button and enables it only
 * after its own checks pass, so every early return leaves a visible but disabled button.
 */
using System;

using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class Equip : IDraw
	{
		public Equip()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnEquip.gameObject.SetActive(false);
			popup.ButtonSet.BtnEquip.Button.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Equip == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Pet == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip == popupType)
			{
				setting(popup, popup.ButtonSet.BtnEquip.Setting_Default_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash == popupType)
			{
				setting(popup, popup.ButtonSet.BtnEquip.Setting_A_Type, enable);

				return true;
			}

			return false;
		}

		private void setting(Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
		{
			popup.ButtonSet.BtnEquip.gameObject.SetActive(enable);
			popup.ButtonSet.BtnEquip.Button.gameObject.SetActive(enable);

			Vector3 localPosition = popup.ButtonSet.BtnEquip.transform.localPosition;
			localPosition.x = setting.PosX;
			localPosition.y = setting.PosY;
			popup.ButtonSet.BtnEquip.transform.localPosition = localPosition;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}

			// Equip and EquipCash share one check path although Setting gives them different
			// layouts.
			if (NGameObject.NControl.NItemPopup.Types.PopupType.Equip == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash == popupType)
			{
				draw_Equip_EquipCash(popupType, popup, info);

				return;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Pet == popupType)
			{
				draw_Pet(popupType, popup, info);

				return;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip == popupType)
			{
				draw_PetEquip(popupType, popup, info);

				return;
			}
		}

		private void draw_Equip_EquipCash(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			// The handler is attached only on the final path, so a rejected item gets no new
			// handler.
			popup.ButtonSet.BtnEquip.Button.SetState(false, true);

			if (null == info.ItemFeature)
			{
				return;
			}

			var equipField = info.ItemFeature.Equip;
			if (null == equipField)
			{
				return;
			}

			// Sealed equipment leaves the button disabled.
			if (true == equipField.IsSealed)
			{
				return;
			}

			// Expiry is checked only for a finite period with a TermDate of 0; the button then
			// stays disabled once EndTime is earlier than the server clock's local time. Infinite
			// items and items with a nonzero TermDate skip this check.
			if (false == info.ItemFeature.Period.IsInfinite && 0 == info.ItemFeature.Period.TermDate)
			{
				DateTime nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
				if (info.ItemFeature.Period.EndTime < nowTime)
				{
					return;
				}
			}

			popup.ButtonSet.BtnEquip.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnEquip_Equip(info);
			popup.ButtonSet.BtnEquip.Button.SetState(true, true);
		}

    public void draw_Pet(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
    {
      popup.ButtonSet.BtnEquip.Button.SetState(false, true);

      // Here the handler is attached and the return key cleared before any check, so a disabled
      // pet button still carries a handler and a later check can set a new key.
      popup.ButtonSet.BtnEquip.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnEquip_Pet(NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType.PetSelect, info);
      popup.ButtonSet.BtnEquip.Button.SetReturnKey(string.Empty);

      if (null == info.ItemFeature)
      {
        return;
      }

      string userClassCode = Logic.Static.Entity.User.Property.Player.Job.Class.Code;
      Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight classRef = info.ItemFeature.Base.Flyweight.Pet.Class;

      // The class rule applies only when the pet defines a class; a null class reference lets any
      // player class pass.
      if (null != classRef && userClassCode != classRef.Code)
      {
        popup.ButtonSet.BtnEquip.Button.SetReturnKey("ItemPopup_PetEquip_BadClassCondition");

        return;
      }

      int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
      // Example: a level 9 player and a pet requiring 10 gives 9 < 10, so the level key is set and
      // the button stays disabled; at level 10 it passes.
      if (userLevel < info.ItemFeature.Base.Flyweight.Pet.Level)
      {
        popup.ButtonSet.BtnEquip.Button.SetReturnKey("ItemPopup_PetEquip_BadLevelCondition");

        return;
      }

      popup.ButtonSet.BtnEquip.Button.SetState(true, true);
    }

		public void draw_PetEquip(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			popup.ButtonSet.BtnEquip.Button.SetState(false, true);

			if (null == info.ItemFeature)
			{
				return;
			}

			// The button is enabled before the handler is set; only a missing ItemFeature keeps it
			// disabled.
			popup.ButtonSet.BtnEquip.Button.SetState(true, true);
			popup.ButtonSet.BtnEquip.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnEquip_PetEquip(NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType.EquipSelect, info);
			popup.ButtonSet.BtnEquip.Button.SetReturnKey(string.Empty);
		}
	}
}
