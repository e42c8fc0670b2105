/*
 * Closes the option window on release. It shuts the keyboard, hides both popup menus, unloads the
 * option UI and clears the field's reference.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Close : NBase.NObject.IHandler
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
			Keyboard.Close();

			var ui = NGameObject.NObject.Static.Instance.Field;
			ui.Option.Control.popupMenu.gameObject.SetActive(false);
			ui.Option.Control.nationPopupMenu.gameObject.SetActive(false);
			
			// Option is set to null right after unloading, so the field no longer points at the
			// unloaded control.
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Option>.Unload(ui.Option);
			ui.Option = null;
		}
		#endregion

	}
}
