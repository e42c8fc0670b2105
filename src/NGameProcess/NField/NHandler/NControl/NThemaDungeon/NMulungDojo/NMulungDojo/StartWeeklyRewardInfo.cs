/*
 * Opens the dojo reward information popup. OnUp starts an asynchronous load only when
 * field.MurungRewardInfoPopup is empty. MurungRewardInfoLoadComplete then enables the loaded
 * popup, selects the beginner tab, wires its tab and close handlers, and sends the reward and dojo
 * info queries.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NPerform.NGame.NWeeklyRanking;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojo
{
	public class StartWeeklyRewardInfo : NBase.NObject.IHandler
	{
		public StartWeeklyRewardInfo( )
		{
		}

		public void OnDown( )
		{
		}

		public void OnLongDown( )
		{
		}

		public void OnHover( )
		{
		}

		public void OnUp( )
		{			
			Field Field = Static.Instance.Field;
			// A stored popup, whether loaded or still loading, turns a repeat press into a no-op.
			if (null != Field.MurungRewardInfoPopup) {
				return;
			}
			
			Field.MurungRewardInfoPopup = Loader<MurungRewardInfoPopup>.Load(MurungRewardInfoLoadComplete);
		}
		
		public static void MurungRewardInfoLoadComplete (MurungRewardInfoPopup objectControl)
		{
			Field field = Static.Instance.Field;
			
			// Checks that the callback received the popup OnUp saved, since the rest of this
			// method reaches it through field.
			Swift.Infra.Trace.Assert( objectControl == field.MurungRewardInfoPopup );
			
			field.MurungRewardInfoPopup.Control.Enable( true );
			field.MurungRewardInfoPopup.Control.SetTab(NGameObject.NControl.MurungRewardInfoPopup.ETab.Beginner);
			// The tab and close controls get new handler objects from the reward info popup's
			// handler namespace each time a popup loads.
			field.MurungRewardInfoPopup.Control.Tab.Link(new NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup.Tab());
			field.MurungRewardInfoPopup.Control.Close.Handler = new NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup.Close();
			
			// Both queries are sent only after the popup is enabled and wired.
			QA_SelectMurungRewardInfo.Send();
			QA_SelectMurungInfo.Send(0);
		}
	}
}
