/*
 * Buff purchase popup used inside a mini dungeon, which shows a buff description for a short time.
 * DescOn sets the text, shows BuffDescObject and restarts the timer. Update adds frame time while
 * isDescOn is set and hides the description once more than waitTime (1.5 s) has passed. A second
 * DescOn call before then resets the timer, so the description stays up for another full 1.5 s.
 */
using UnityEngine;

using System.Collections.Generic;

using Swift.Infra;
using UIBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight;

namespace NGameObject.NControl
{
	using BuffList = List<NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem>;
	using MiniDungeonInGameBuyBuffConfirmPopup = NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.MiniDungeonInGameBuyBuffConfirmPopup;

	public class MiniDungeonInGameBuyBuffPopup : IControl
	{
		[HideInInspector]
		public const	float	waitTime = 1.5f;

		public BuffList					BuffList;

		public GameObject				BuffDescObject;
		public CUIText					BuffDesc;

		public CUIButton				BtnCancel;
		public CUIButton				BtnConfirm;

		public CUITextDouble			TextCash2;
		public CUIButton				BtnBuyCash;
		
		public MiniDungeonInGameBuyBuffConfirmPopup		BuyBuffConfirmPopup;
		
		[HideInInspector]
		public	float					timer;
		[HideInInspector]
		public	string					descText;
		[HideInInspector]
		public	bool					isDescOn;
		/// <summary>
		/// Normal and hot-time costs of the chosen buff are kept public; this class neither sets
		/// nor reads them.
		/// </summary>
		[HideInInspector]
		public	long					selectBuffCost;
		[HideInInspector]
		public	long					selectBuffHotTimeCost;
		public override void SetBackButton()
		{
			StackBackButton.Push( BtnCancel );
		}

		public override void SetTutorial()
		{
		}

		public void Update()
		{
			if( isDescOn )
			{
				timer += Time.deltaTime;
				if( timer > waitTime )
				{
					timer = 0;
					isDescOn = false;
					BuffDescObject.SetActive(false);
				}
			}
		}

		public void DescOn(string desc)
		{
			descText = desc;
			isDescOn = true;
			timer = 0;

			BuffDesc.SetText(desc);
			BuffDescObject.SetActive(true);
		}
	}
}
