/*
 * On release, closes the level reward popup. The down, hover and long-press events are no-ops.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
	public class Close : IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			LevelRewardPopup.Close();
		}

		public void OnLongDown()
		{
		}
	}
}
