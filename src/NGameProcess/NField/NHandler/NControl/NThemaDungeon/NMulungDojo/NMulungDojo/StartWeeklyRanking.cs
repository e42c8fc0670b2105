/*
 * Opens the weekly ranking popup in its dojo view. OnUp releases the cached ranking data and
 * starts an asynchronous load, storing the result in field.RankingPopup. LoadComplete then sets up
 * the loaded popup, initialises weekly ranking from it and sends the two dojo ranking queries.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NWeeklyRanking;
using RankingPopup = NGameObject.NObject.NField.NControl.RankingPopup;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojo
{
	public class StartWeeklyRanking : NBase.NObject.IHandler
	{
		public StartWeeklyRanking( )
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
			// A stored popup, whether loaded or still loading, makes a repeat press return, so it
			// never starts a second load.
			if ( null != Static.Instance.Field.RankingPopup ) {
				return;
			}
			
			// Both the general and the weekly ranking stores are released before the new popup is
			// requested.
			Logic.NFeature.NProperty.Ranking ranking = Logic.NFeature.NProperty.Ranking.GetRanking();
			ranking.Release();
			
			Logic.NFeature.NProperty.WeeklyRanking weeklyRank = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
			weeklyRank.Release();
			
			Field field = Static.Instance.Field;
			field.RankingPopup = Loader<RankingPopup>.Load( LoadComplete );
		}
		
		public static void LoadComplete (RankingPopup objectControl)
		{
			Field field = Static.Instance.Field;
			
			// The completed object must be the one OnUp stored in field.RankingPopup, because the
			// next lines reach the popup through both references.
			Swift.Infra.Trace.Assert( objectControl == field.RankingPopup );
			
			objectControl.SetViewType( RankingPopup.RankingViewType.Murung );
			field.RankingPopup.Control.Enable( true );
			NGameProcess.NField.NFunction.WeeklyRanking.Init( objectControl );
			// Queries go out last, after the view type is set, the control is enabled and weekly
			// ranking is initialised; dojo info is requested with argument 0.
			QA_SelectMurungFromType.Send();		
			QA_SelectMurungInfo.Send(0);
		}
	}
}
