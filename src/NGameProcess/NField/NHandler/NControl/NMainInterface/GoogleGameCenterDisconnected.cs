/*
 * On release, shows achievements through Main.Instance.ToyListener, the same call the connected
 * handler makes.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NHandler;
using Common;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class GoogleGameCenterDisconnected : IHandler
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
            Main.Instance.ToyListener.ShowAchievement();
		}
	}
}
