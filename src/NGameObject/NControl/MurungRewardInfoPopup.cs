/*
 * Reward information popup with three tabs, Beginner, Expert and Master, each owning a frame of
 * reward sprites and buttons, plus texts for best, current and last records and ranks. SetTab
 * stores the chosen tab and switches the CUITab by the enum's integer value. It then activates
 * exactly one of the three frames and deactivates the other two.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class MurungRewardInfoPopup : IControl
	{
		public CUITab					Tab;

		//Beginner
		//Left Tab 
		public CUIText		BestRecord;
		public CUIText		CurrentRank;
		public CUIText		CurrentRecord;
		public CUIText		CurrentPercent;
		public CUIText		LastRank;
		public CUIText		LastRecord;
		public CUIText		LastPercent;
		//Right Tab 
		//BeginnerComponent
		public	GameObject				BeginnerFrame;
		public	CUISprite				BeginnerFirstItemReward;
		public	CUISprite				BeginnerFirstItemRewardTwo;
		public	CUISprite				BeginnerSecondtemReward;
		public	CUISprite				BeginnerThirdItemReward;
		public	CUIButton				BtnBeginnerFirstItemReward;
		public	CUIButton				BtnBeginnerFirstItemRewardTwo;
		public	CUIButton				BtnBeginnerSecondtemReward;
		public	CUIButton				BtnBeginnerThirdItemReward;
		//ExpertComponent
		public	GameObject				ExpertFrame;
		public	CUISprite				ExpertFirstItemReward;
		public	CUISprite				ExpertFirstItemRewardTwo;
		public	CUISprite				ExpertSecondtemReward;
		public	CUISprite				ExpertThirdItemReward;
		public	CUIButton				BtnExpertFirstItemReward;
		public	CUIButton				BtnExpertFirstItemRewardTwo;
		public	CUIButton				BtnExpertSecondtemReward;
		public	CUIButton				BtnExpertThirdItemReward;
		
		//MasterComponent
		public	GameObject				MasterFrame;
		/// <summary>
		/// Only the Master tier has a best-reward pair on top of its first, second and third
		/// rewards.
		/// </summary>
		public	CUISprite				MasterBestItemReward;
		public	CUISprite				MasterBestItemRewardTwo;
		public	CUISprite				MasterFirstItemReward;
		public	CUISprite				MasterFirstItemRewardTwo;
		public	CUISprite				MasterSecondtemReward;
		public	CUISprite				MasterThirdItemReward;
		public	CUIButton				BtnMasterBestItemReward;
		public	CUIButton				BtnMasterBestItemRewardTwo;
		public	CUIButton				BtnMasterFirstItemReward;
		public	CUIButton				BtnMasterFirstItemRewardTwo;
		public	CUIButton				BtnMasterSecondtemReward;
		public	CUIButton				BtnMasterThirdItemReward;

		/// <summary>
		/// The values 0, 1 and 2 are passed straight to Tab.Change, so the tab widget's order must
		/// match this declaration order.
		/// </summary>
		public enum ETab{ Beginner, Expert, Master }
		private ETab			etab;

		public CUIButton		Close;

		/// <summary>
		/// For example, SetTab(ETab.Expert) calls Tab.Change(1), hides BeginnerFrame and
		/// MasterFrame and shows ExpertFrame. A value cast from outside 0 to 2 still reaches
		/// Tab.Change but matches no branch, leaving the frames as they were.
		/// </summary>
		public void SetTab( ETab eTab )
		{
			etab = eTab;
			Tab.Change( (int)etab );

			if( etab == ETab.Beginner )
			{
				BeginnerFrame.SetActive( true );
				ExpertFrame.SetActive( false );
				MasterFrame.SetActive( false );
			}
			else if( etab == ETab.Expert )
			{
				BeginnerFrame.SetActive( false );
				ExpertFrame.SetActive( true );
				MasterFrame.SetActive( false );
			}
			else if( etab == ETab.Master )
			{
				BeginnerFrame.SetActive( false );
				ExpertFrame.SetActive( false );
				MasterFrame.SetActive( true );
			}
		}
		public override void SetBackButton()
		{
			StackBackButton.Push( Close );
		}
	}
}
