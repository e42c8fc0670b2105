using NGameObject.NObject;
using UIBase.NComponent;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight;
using UnityEngine;
using Logic;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
	/// <summary>
	/// 미던전 인포팝업 내의 버프 숯가마 아이템
	/// </summary>
	public class NewBuffBoosterItem : CUIButton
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

		public GameObject ActiveHotTimeObject;
		public GameObject ActiveNormalObject;
		public GameObject BasicHotTimeObject;
		public GameObject BasicNormalObject;

		/// <summary>
		/// 부여 설명
		/// </summary>
		[HideInInspector]
		public string TextDesc;

		/// <summary>
		/// 이 아이템에 채워진 Index 버프 숯가마 아이템의 개별 Cost그자체.
		/// 이걸 이용해서 list index중에서 eNumBuffBooster.NumTypes보다 크면 
		/// selectNumBoosters [list index번째에 +1] 을 하는 식으로.. 쉽게 ..
		/// </summary>
		public int ListIndex
		{
			get;
			set;
		}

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
			// Uses the button's own IsActive instead of an Active object; otherwise this matches
			// the in-game buff item.
			if(Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == true)
			{
				if(IsActive == true && ActiveHotTimeObject.activeSelf == false) // 활성화, 핫타임 아닐때
				{
					// Recalculates the discounted price from Cost once on entering hot time, so
					// SetTextCashCost must be called first.
					SetTextCashHotTimeCost(Cost);

					ActiveHotTimeObject.SetActive(true);
					ActiveNormalObject.SetActive(false);
				}
				else if(IsActive == false && BasicHotTimeObject.activeSelf == false) // 비활성화, 핫타임 아닐때
				{
					SetTextCashHotTimeCost(Cost);

					BasicHotTimeObject.SetActive(true);
					BasicNormalObject.SetActive(false);
				}
			}
			else if (Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType) == false)
			{
				// HotTimeCost is left unchanged when hot time ends; only the visible objects are
				// switched.
				if (IsActive == true && ActiveHotTimeObject.activeSelf == true) // 활성화 상태, 핫타임 상태
				{
					ActiveHotTimeObject.SetActive(false);
					ActiveNormalObject.SetActive(true);
				}
				else if (IsActive == false && BasicHotTimeObject.activeSelf == true) // 비활성화 상태, 핫타임 상태
				{
					BasicHotTimeObject.SetActive(false);
					BasicNormalObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Sets the base cost shown both as the normal price and as the original price next to the
		/// hot time price.
		/// </summary>
		public void SetTextCashCost(int cost)
		{
			Cost = cost;
			ActiveTextCashCost.SetText(Cost.ToString());
			BasicTextCashCost.SetText(Cost.ToString());
			ActiveTextCashHotTimeOriginCost.SetText(Cost.ToString());
			BasicTextCashHotTimeOriginCost.SetText(Cost.ToString());
		}

		/// <summary>
		/// With cost 200 and a 10 percent stock the price is 180; without hot time it equals cost.
		/// </summary>
		public void SetTextCashHotTimeCost(int cost)
		{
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
		/// Unlike the in-game item, there is no applying icon to update.
		/// </summary>
		public void SetIconSprite(string spriteName)
		{
			ActiveBuffIconSprite.SetSprite(spriteName);
			BasicBuffIconSprite.SetSprite(spriteName);
		}
	}
}
