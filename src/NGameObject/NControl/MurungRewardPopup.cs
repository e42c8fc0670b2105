/*
 * Holds the widgets of a reward result popup split into Beginner, Expert and Master sections. Each
 * section has a tab, a frame, bronze, silver and gold medals, an item reward frame with two
 * sprites, and a coin frame with a text. The Master section adds job and top labels and a top
 * medal. Nothing here chooses among the sections; SetBackButton only pushes Close.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class MurungRewardPopup : IControl
	{
		public CUIButton				Close;
		/// <summary>
		/// Accept plays no part in back handling; only Close is pushed.
		/// </summary>
		public CUIButton				Accept;

		//Beginner
		public	GameObject				BeginnerTab;

		public	GameObject				BeginnerFrame;	

		public	GameObject				BegginerInnerFrameReward;
		public	CUISprite				BeginnerRewardItem;
		public	CUISprite				BeginnerRewardItemOne;
		
		public	GameObject				BegginerBronzeMedal;
		public	GameObject				BegginerSilverMedal;
		public	GameObject				BegginerGoldMedal;
		
		public	GameObject				BegginerInnerFrameCoin;
		public	CUIText					BeginnerCoin;


		//Expert
		public	GameObject				ExpertTab;

		public	GameObject				ExpertFrame;	
		
		public	GameObject				ExpertBronzeMedal;
		public	GameObject				ExpertSilverMedal;
		public	GameObject				ExpertGoldMedal;
		
		public	GameObject				ExpertInnerFrameReward;
		public	CUISprite				ExpertRewardItem;
		public	CUISprite				ExpertRewardItemOne;
		
		public	GameObject				ExpertInnerFrameCoin;
		public	CUIText					ExpertCoin;



		//Master
		public	GameObject				MasterTab;		

		public	GameObject				MasterFrame;
		
		public	GameObject				MasterJobLabel;
		public	GameObject				MasterTopLabel;

		public	GameObject				MasterBronzeMedal;
		public	GameObject				MasterSilverMedal;
		public	GameObject				MasterGoldMedal;
		public	GameObject				MasterTopMedal;
		
		public	GameObject				MasterInnerFrameReward;
		public	CUISprite				MasterRewardItem;
		public	CUISprite				MasterRewardItemOne;
		
		public	GameObject				MasterInnerFrameCoin;
		public	CUIText					MasterCoin;


		public override void SetBackButton()
		{
			StackBackButton.Push( Close );
		}
	}
}
