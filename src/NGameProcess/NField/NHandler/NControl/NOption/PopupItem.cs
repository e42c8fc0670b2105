/*
 * Switches the UI language. The pressed component's PopupItem supplies a code, and the language
 * table is loaded from the 'info.lan.' path under the package root with that code. The popup menu
 * then closes and shows the chosen label as the current language.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class PopupItem : NBase.NObject.IHandler
	{
		#region IHandler implements
		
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
			var component		= UIBase.NComponent.Static.Instance.Temp;
			var popupItem 		= component.transform.GetComponent<NGameObject.NControl.NOption.PopupItem>();

			var path			= NBase.NObject.Package.rootPath + "/info.lan.";
			var code			= popupItem.Code;
			
			ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.NewContainer.Deserialize(path, code);
			var ui				= NGameObject.NObject.Static.Instance.Field.Option.Control;
			ui.popupMenu.gameObject.SetActive(false);
			ui.currentLanguage.text = popupItem.label.text;
			
		}
		
		#endregion
		
	}
}
