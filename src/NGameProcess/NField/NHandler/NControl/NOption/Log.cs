/*
 * Adds a LogConsole component to the root game object, then closes the option window by hiding its
 * popup menu, unloading it and clearing the field's reference.
 */
using UnityEngine;

using NBase;
using ClientLogic.NDebug;
using NGameProcess.NStatic;


namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Log : NBase.NObject.IHandler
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
			// AddComponent adds a new component each time, so every tap attaches another console.
			Static.Instance.RootMonoBehaviour.gameObject.AddComponent<NGameObject.NControl.NOption.LogConsole>();
            
			// 로그 버튼이 닫히도록
			var ui = NGameObject.NObject.Static.Instance.Field;
			ui.Option.Control.popupMenu.gameObject.SetActive(false);
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Option>.Unload(ui.Option);
			ui.Option = null;
		}
		#endregion
	}
}
