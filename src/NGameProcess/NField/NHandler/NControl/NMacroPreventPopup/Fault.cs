/*
 * On release, clears and reshuffles the macro prevention control and disables its confirm button.
 * It then adds one to FailCount, the value the Confirm handler later sends to the server.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
namespace NGameProcess.NField.NHandler.NControl.NMacroPreventPopup
{
	public class Fault : IHandler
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
			var field = NGameObject.NObject.Static.Instance.Field;
			var macroPreventPopup = field.MacroPreventPopup.Control;
			macroPreventPopup.Clear();
			macroPreventPopup.Shuffle();
			macroPreventPopup.BtnConfirm.SetState(false, false);
			field.MacroPreventPopup.FailCount ++;
		}
	}
}
