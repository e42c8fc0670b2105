/*
 * Menu button handler that, on release, opens the combined package popup and then sends
 * QA_ReadLevelReward, unless Field.LevelRewardPopup is already set; the other events are ignored.
 */
using NGameObject.NObject;
using NGameProcess.NStatic.NFunction;
using Logic.NPerform.NGame.NOperate;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class LevelRewardPopup : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			// A non-null level reward popup stops the handler before it opens another popup or
			// sends the request.
			if (Static.Instance.Field.LevelRewardPopup != null)
			{
				return;
			}
            // The popup is opened with false before the request is sent.
            CombinedPackagePopup.Open(false);
			QA_ReadLevelReward.Send();
		}

		public void OnLongDown()
		{
		}
	}
}
