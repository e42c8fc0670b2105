/*
 * On release, reports the popup's FailCount to the server with CN_ReleaseMacro and then closes the
 * macro prevention popup. The count is read into a local before Close runs.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using Logic.NPerform.NGame.NJoin;
namespace NGameProcess.NField.NHandler.NControl.NMacroPreventPopup
{
	public class Confirm : IHandler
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
			var failCount = field.MacroPreventPopup.FailCount;
			CN_ReleaseMacro.Send(failCount);
			MacroPreventPopup.Close();
		}
	}
}
