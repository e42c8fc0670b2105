/*
 * Buff booster button in the mini dungeon in-game buy popup. It has an active and a basic variant,
 * each showing an icon, the normal cost, and a hot time layout with the original and discounted
 * cost. SetTextCashCost stores Cost and must be called first, because Update derives the hot time
 * price from it. Update polls the hot time table every frame and flips the current variant between
 * its normal and hot time layouts while the applying object is hidden.
 */
using NGameObject.NObject;
using UIBase.NComponent;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight;
using UnityEngine;
using Logic;

namespace NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup
{
	public class BuffBoosterItem: CUIButton
	{
		public CUISprite ActiveBuffIconSprite;
		public CUIText ActiveTextCashCost;
		public CUIText ActiveTextCashHotTimeOriginCost;
		public CUIText ActiveTextCashHotTimeCost;

		public CUISprite BasicBuffIconSprite;
		public CUIText BasicTextCashCost;
		public CUIText BasicTextCashHotTimeOriginCost;
		public CUIText BasicTextCashHotTimeCost;

		public GameObject DisableObject;
		public GameObject ApplyingObject;
		public CUISprite ApplyingBuffIconSprite;

		public GameObject ActiveHotTimeObject;
		public GameObject ActiveNormalObject;
		public GameObject BasicHotTimeObject;
		public GameObject BasicNormalObject;

		[HideInInspector]
		public string TextDesc;

		/// <summary>
		/// 이 아이템에 채워진 Index 버프 숯가마 아이템의 개별 Cost그자체.
		/// 이걸 이용해서 list index중에서 eNumBuffBooster.NumTypes보다 크면 
		/// selectNumBoosters [list index번째에 +1] 을 하는 식으로.. 쉽게 ..
		/// </summary>
		public int ListIndex { get; set; }

		/// <summary>
		/// 이 버튼에 붙여진 버프 Fly
		/// </summary>
		public BinaryFlyweight ClientBuffBoosterFly
		{
			get; 
			set; 
		}

		/// <summary>
		/// 비용
		/// </summary>
		[HideInInspector]
		public int Cost;

		[HideInInspector]
		public int HotTimeCost;

		#region hottime
		[HideInInspector]
		private int HotTimeType = 4008;
		#endregion

		/// <summary>
		/// 업데이트에서 핫타임 체크
		/// </summary>
		public void Update()
		{
			// Nothing switches while ApplyingObject is active; Active's activeSelf chooses which
			// variant gets updated.
			if(Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == true && ApplyingObject.activeSelf == false)
			{
				if(Active.activeSelf == true && ActiveHotTimeObject.activeSelf == false) // 활성화, 핫타임 아닐때
				{
					// The discounted price is computed only when switching into the hot time
					// layout, not every frame.
					SetTextCashHotTimeCost(Cost);
					ActiveHotTimeObject.SetActive(true);
					ActiveNormalObject.SetActive(false);
				}
				else if(Active.activeSelf == false && BasicHotTimeObject.activeSelf == false) // 비활성화, 핫타임 아닐때
				{
					SetTextCashHotTimeCost(Cost);
					BasicHotTimeObject.SetActive(true);
					BasicNormalObject.SetActive(false);
				}
			}
			else if(Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == false && ApplyingObject.activeSelf == false)
			{
				if(Active.activeSelf == true && ActiveHotTimeObject.activeSelf == true) // 활성화 상태, 핫타임 상태
				{
					ActiveHotTimeObject.SetActive(false);
					ActiveNormalObject.SetActive(true);
				}
				else if(Active.activeSelf == false && BasicHotTimeObject.activeSelf == true) // 비활성화 상태, 핫타임 상태
				{
					BasicHotTimeObject.SetActive(false);
					BasicNormalObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Writes the same value to the normal text and to the hot time original-price text of both
		/// variants.
		/// </summary>
		public void SetTextCashCost(int cost)
		{
			Cost = cost;
			ActiveTextCashCost.SetText(Cost.ToString());
			BasicTextCashCost.SetText(Cost.ToString());
			ActiveTextCashHotTimeOriginCost.SetText(Cost.ToString());
			BasicTextCashHotTimeOriginCost.SetText(Cost.ToString());
		}

		public void SetTextCashHotTimeCost(int cost)
		{
			// HotTimeCost is cost minus cost times the hot time's percent. If that product is 30
			// for a cost of 100, 70 is shown. Without a hot time entry the price is unchanged.
			if(Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == true)
			{
				Logic.HotTime.Stock stock = Logic.Static.HotTime.ValueTree[HotTimeType];

				var percent = new Swift.Infra.Basis.Percent(stock.value);

				HotTimeCost = cost - (cost * percent);
			}
			else
			{
				HotTimeCost = cost;
			}

			ActiveTextCashHotTimeCost.SetText(HotTimeCost.ToString());
			BasicTextCashHotTimeCost.SetText(HotTimeCost.ToString());
		}

		/// <summary>
		/// All three icons, including the applying one, get the same sprite.
		/// </summary>
		public void SetIconSprite(string spriteName)
		{
			ActiveBuffIconSprite.SetSprite(spriteName);
			BasicBuffIconSprite.SetSprite(spriteName);
			ApplyingBuffIconSprite.SetSprite(spriteName);
		}
	}
}
