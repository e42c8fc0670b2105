/*
 * Switches a community tab's button set to the index in the shared temp key and sends the tab type
 * with a flag. SetControl must run before OnUp, because OnUp reads the stored tab.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NCommunity {
	public class Change : NBase.NObject.IHandler {
		NGameObject.NControl.NNewOption.Community.Tab control;
		public Change() {}
		public void SetControl(NGameObject.NControl.NNewOption.Community.Tab control) {
			this.control = control;
		}
	    
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var index = (int) UIBase.NComponent.Static.Instance.Temp.Key;
			control.ButtonSet.Change(index);
				
			// Index 0 sends false, while any other index, such as 1 or 2, sends true.
			var value = index != 0;
			Logic.NPerform.NGame.NUser.QA_SetupCharacter.Send((int) control.Type, value);
		}
	}
}
