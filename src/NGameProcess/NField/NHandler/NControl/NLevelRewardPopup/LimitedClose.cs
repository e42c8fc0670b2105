/*
 * On release, closes the limited level reward popup through LevelRewardPopup.CloseLimitedPopup.
 * Other events do nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
	public class LimitedClose : IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			LevelRewardPopup.CloseLimitedPopup();
		}

		public void OnLongDown()
		{
		}
	}
}
