/*
 * Opens the reward info popup from the ranking popup. It loads the popup through Loader, and the
 * completion callback sets up its tab and close handlers and then sends the reward info and info
 * requests.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NPerform.NGame.NWeeklyRanking;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class CallMurungRewardInfo : NBase.NObject.IHandler
	{
		public CallMurungRewardInfo()
		{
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// An existing reference means the popup is loaded or loading, so repeated presses
			// never load it twice.
			if (field.MurungRewardInfoPopup != null)
			{
				return;
			}
			// The field holds the return value of Load. The callback asserts that the loaded
			// object is that same reference, so it depends on this assignment having happened.
			field.MurungRewardInfoPopup = Loader<NGameObject.NObject.NField.NControl.MurungRewardInfoPopup>.Load(
					new Loader<NGameObject.NObject.NField.NControl.MurungRewardInfoPopup>.LoadSuccess(MurungRewardInfoLoadComplete));
		}

		public static void MurungRewardInfoLoadComplete(NGameObject.NObject.NField.NControl.MurungRewardInfoPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert((object)objectControl == (object)field.MurungRewardInfoPopup);
			field.MurungRewardInfoPopup.Control.Enable(true);
			// The popup starts on the Beginner tab before the handlers are linked and the data
			// requests go out.
			field.MurungRewardInfoPopup.Control.SetTab(NGameObject.NControl.MurungRewardInfoPopup.ETab.Beginner);
			field.MurungRewardInfoPopup.Control.Tab.Link(
					new NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup.Tab());
			field.MurungRewardInfoPopup.Control.Close.Handler = new NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup.Close();
			QA_SelectMurungRewardInfo.Send();
			// The info request is sent with the argument 0.
			QA_SelectMurungInfo.Send(0);
		}
	}
}
