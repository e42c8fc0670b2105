/*
 * On release, asks the buff panel for the previous page. BuffPanel.UpdatePanel receives
 * CurrentPage minus one with no clamping here; from page 0 it gets -1.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
using Logic.NFeature.NResult;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NBuffPanel
{
	public class Left : IHandler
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
			var buffPanel = field.MainInterface.Control.BuffPanel;
			var page = buffPanel.CurrentPage;
			page --;
			BuffPanel.UpdatePanel(page);
		}
	}
}
