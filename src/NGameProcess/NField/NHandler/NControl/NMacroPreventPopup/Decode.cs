/*
 * Each instance carries one code given at construction. On release, it passes that code to
 * MacroPreventPopup.Decode, then asks IsConfirm whether confirming is now allowed.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NMacroPreventPopup
{
	public class Decode : IHandler
	{
		private string code;

		public Decode(string code)
		{
			this.code = code;
		}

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
			MacroPreventPopup.Decode(code);
			var raise = MacroPreventPopup.IsConfirm();

			var field = NGameObject.NObject.Static.Instance.Field;
			var macro = field.MacroPreventPopup.Control;
			// The same flag is passed as both SetState arguments, so the confirm button is turned
			// on or off as a whole.
			macro.BtnConfirm.SetState(raise, raise);
		}
	}
}
