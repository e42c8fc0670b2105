/*
 * Confirm popup for buying buffs during a mini dungeon run. It holds the buff icons, the cost
 * texts, the purchase data to be sent, and the total normal and hot time costs; BtnCancel goes on
 * the back-button stack. Update checks the hot time table every frame and shows the hot time or
 * the normal cost layout to match.
 */
using System.Collections.Generic;
using NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup;
using NGameObject.NObject;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup
{
	public class MiniDungeonInGameBuyBuffConfirmPopup : IControl
	{
		public List<CUISprite> BuffIconSpriteList;

		public CUIButton BtnCancel;
		public CUIButton BtnConfirm;

		public CUIText TextCashHotTimeOriginCost;
		public CUIText TextCashHotTimeCost;
		public CUIText TextCashCost;

		public GameObject HotTimeObject;
		public GameObject NormalObject;

		/// <summary>
		/// Enter가 보낼 구매에 필요한 Data
		/// </summary>
		[HideInInspector]
		public Logic.NPerform.NGame.NMiniDungeon.QA_InGameBuyBuff.Data EnterData = new Logic.NPerform.NGame.NMiniDungeon.QA_InGameBuyBuff.Data();

		/// <summary>
		/// Cost의 총합.. (버프 숯가마 아이템들의 캐시의 총합)
		/// </summary>
		[HideInInspector]
		public long TotalCost;

		[HideInInspector]
		public long TotalHotTimeCost;

		#region hottime
		[HideInInspector]
		private int HotTimeType = 4008;
		#endregion

		public override void SetBackButton()
		{
			StackBackButton.Push(BtnCancel);
		}

		public override void SetTutorial()
		{
		}

		public void Update()
		{
			// The activeSelf checks make each layout swap happen once per change of hot time
			// state, not every frame.
			if(Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == true)
			{
				if(HotTimeObject.activeSelf == false)
				{
					HotTimeObject.SetActive(true);
					NormalObject.SetActive(false);
				}
			}
			else if(Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == false)
			{
				if(HotTimeObject.activeSelf == true)
				{
					HotTimeObject.SetActive(false);
					NormalObject.SetActive(true);
				}
			}
		}
	}
}
