/*
 * On release, takes the buff currently focused in the buff panel and passes whatever GetFocusBuff
 * returns straight to BuffPanel.ReleaseBuff.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
using Logic.NFeature.NResult;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NBuffPanel
{
	public class Release : IHandler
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
			var buffResult = BuffPanel.GetFocusBuff();
			BuffPanel.ReleaseBuff(buffResult);
		}
	}
}
