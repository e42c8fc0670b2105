/*
 * On release, asks the toy listener on Main.Instance to show achievements. The other input events
 * are empty.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NHandler;
using Common;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class AppleGameCenter : IHandler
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
