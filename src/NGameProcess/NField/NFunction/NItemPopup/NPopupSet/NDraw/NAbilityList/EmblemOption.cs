/*
 * Defines an ability-list step with the same Execute signature as the other steps.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using UIBase.NComponent;
using UIBase.NObject.NList;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NData.NOptionData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList;
using NGameProcess.NField.NFunction.NItemPopup.NPopupSet;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw.NAbilityList
{
	public static class EmblemOption
	{
		/// <summary>
		/// The body is empty, so calling it adds no rows and leaves the popup and the list
		/// untouched.
		/// </summary>
		public static void Execute(Popup popup, CUIListNew abilityList, Info info)
		{
		}
	}
}
