/*
 * Closes the option window and opens the exit popup on release. The guards stop this while an exit
 * popup is already open or when no option window exists. Both LoadComplete overloads enable a
 * loaded exit popup and attach its OK, cancel and select handlers; the second one first passes the
 * raw loaded object and context to the field and applies the common font at the end.
 */
using NGameObject.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using Swift;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class Exit : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			if(field.ExitPopup != null) return;
			if(field.NewOption == null) return;

			// The control is disabled before its resource is unloaded and before the reference is
			// cleared.
			field.NewOption.Control.Disable();
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
            
			// Clearing the reference makes the option-window guards in the other handlers treat
			// the window as closed.
			field.NewOption = null;
			NGameProcess.NField.NFunction.ExitPopup.Open();
		}
		void LoadComplete(ExitPopup objectControl) {
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.ExitPopup);
			field.ExitPopup.Control.Enable(true);
			field.ExitPopup.Control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NExitPopup.Exit();
			field.ExitPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NExitPopup.Cancel();
		    field.ExitPopup.Control.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NExitPopup.Select();
		}
		void LoadComplete(UnityEngine.Object obj,IContext context) {
			var field = NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj,context);
			field.ExitPopup.Control.Enable(true);
			field.ExitPopup.Control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NExitPopup.Exit();
			field.ExitPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NExitPopup.Cancel();
			field.ExitPopup.Control.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NExitPopup.Select();
			Common.SetFont(field.ExitPopup.Control);
		}
	}
}
