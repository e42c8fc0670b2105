/*
 * Toggles the selection of the buff booster item stored in the component temp key. If the select
 * button is active, it and the item's selected marker are turned off. Otherwise both are turned
 * on.
 */
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuffBooster
{
	public class BtnItemSelect : IHandler
	{
		public void OnDown()
		{
		}
       
		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			BuffBoosterItem buffBoosterItem = UIBase.NComponent.Static.Instance.Temp.Key as BuffBoosterItem;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			MiniDungeonPopup miniDungeonPopupController = field.MiniDungeonPopup.Control;
			BuffBooster buffBooster = miniDungeonPopupController.InfoPopup.BuffBooster;

			// The active child of the select button holds the current state, so each press flips
			// it.
			if (buffBoosterItem.BtnSelect.Active.activeSelf == true)
			{
				buffBoosterItem.SelectedObject.SetActive(false);
				buffBoosterItem.BtnSelect.SetState(false);
			}
			else
			{
				buffBoosterItem.SelectedObject.SetActive(true);
				buffBoosterItem.BtnSelect.SetState(true);
			}
		}
	}
}
