/*
 * One shop card showing the item name, stack count, price icons, an event label for count-limited
 * or time-limited entries, and a sale badge. SetEventLabel stores the shop entry and arms a
 * countdown, and LateUpdate then rewrites the label once a second until time runs out. SetMark
 * adds the discount badge only when MarkLabel is not already showing, so calling it after
 * SetEventLabel lets the sold-out mark take priority.
 */
using System;

using UnityEngine;

using UIBase;
using UIBase.NComponent;

using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NStatic.NFunction;
using Logic.NTable.NDynamic;

namespace NGameObject.NControl.NCristalShop.NDisplay
{
	public class Card : MonoBehaviour
	{
		public GameObject CardObject;
		public CUISprite CardLabel;
		public CUIText TextEventLabel;            // 한정판 이벤트중 회전수 및 시간 제한일때 바꿔줌
		public CUISprite MarkLabel;
		public CUIText TextSale;                  // Sale %
		public CUIButton BtnInfo;
										
		public CUISprite ItemIcon;					// 실제 아이템의 아이콘
		public CUIText TextItemName;				// 실제 아이템의 이름
		public GameObject TextMaxItemNamdeObject;		
		public CUIText TextMaxItemName;				
		public CUIText TextStackCount;				// 실제 아이템의 스텍 카운트
		public CUISprite MaleIcon;
		public CUISprite FemaleIcon;
		public CUISprite CashIcon;					// 캐시
		public CUISprite GoldAppleCouponIcon;		// 골드 사과 쿠폰
		public CUIText TextCost;

        /// <summary>
        /// Shop entry from the last SetEventLabel call; LateUpdate reads it, so SetEventLabel has
        /// to run before any countdown ticks.
        /// </summary>
        private Logic.NTable.NDynamic.CristalShop cristalShopFly = null;

		/// <summary>
		/// True only while a time limit is counting down; at other times LateUpdate does nothing.
		/// </summary>
		private bool eventTimeLimit = false;
		
		// Reset을라고 Invoke를 호출하는 것이 성능상 안좋을것 같아서 LasteUpdate에서 1초마다 체크한다.
		private float lastUpdateSec;
		/// <summary>
		/// Set to realtimeSinceStartup plus the seconds left; because lastUpdateSec starts at 0,
		/// the first LateUpdate subtracts the whole real time and leaves the plain seconds left.
		/// Example: 3600 left at real time 100 gives 3700, and a tick at 100.5 leaves 3599.5.
		/// </summary>
		private float endSec;
		
		public void SetItemName(string ItemName)
		{
			TextItemName.SetText(ItemName);

			// A rendered name wider than 138 switches to the TextMaxItemName object, which gets
			// the same text.
			int maxTextWidth = 138;

			if (maxTextWidth < TextItemName.Label.width)
			{
				TextItemName.gameObject.SetActive(false);
				TextMaxItemNamdeObject.SetActive(true);
				TextMaxItemName.SetText(ItemName);
			}
			else
			{
				TextItemName.gameObject.SetActive(true);
				TextMaxItemNamdeObject.SetActive(false);
			}
		}

		public void SetStackCount(int stackCount)
		{
			// Counts above one are shown; a count of 1 or less hides the text but still writes the
			// value.
			if(1 < stackCount)
			{
				TextStackCount.gameObject.SetActive(true);
				TextStackCount.SetText(stackCount);
			}
			else
			{
				TextStackCount.gameObject.SetActive(false);
				TextStackCount.SetText(stackCount);
			}
		}

        public void SetEventLabel(Logic.NTable.NDynamic.CristalShop cristalShopFly)
        {
            // 파라미터 갱신
			this.cristalShopFly = cristalShopFly;
			// Clears the countdown flag, so a card reused for an entry without a time limit stops
			// updating.
			eventTimeLimit = false;

            bool isLimit = false;
            string finalMessage = string.Empty;

			// 회전수 제한일 경우
			if (cristalShopFly.UseCountLimit)
			{
                isLimit = true;

                // 이벤트 라벨을 설정해준다.
                CardLabel.SetSpriteCustomSize(cristalShopFly.LabelIcon, 1);

                // 구입한 수량
                int curCount = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out curCount);

                // 제한을 넘었을경우
                if (cristalShopFly.CountLimit.Count <= curCount)
                {
                    MarkLabel.gameObject.SetActive(true);
                    MarkLabel.SetSprite("cash_label_soldout");
                    finalMessage = Language.Static.Instance.GetMessage("CristalShop_CountLimit_End");
                }
                else
                {
                    // Example: a limit of 10 with 7 bought shows 3 followed by the localized
                    // remainder text.
                    int remainCount = cristalShopFly.CountLimit.Count - curCount;
                    finalMessage = remainCount + Language.Static.Instance.GetMessage("CristalShop_CountLimit_Desc");
                }
			}

			// 시간제한일 경우
			if (cristalShopFly.UseTimeLimit)
			{
                isLimit = true;

                // 이벤트 라벨을 설정해준다.
                CardLabel.SetSpriteCustomSize(cristalShopFly.LabelIcon, 1);
				
				// 종료까지 남은 시간을 존재한다.
                System.TimeSpan span = cristalShopFly.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
				
				eventTimeLimit = true;
				lastUpdateSec = 0.0f;
				// When the count limit is also on, finalMessage keeps the count text, and
				// LateUpdate also shows the remaining count rather than the time.
				endSec = Time.realtimeSinceStartup + (float)span.TotalSeconds;
			}

            if (isLimit == false)
            {
                CardLabel.SetSpriteCustomSize(cristalShopFly.LabelIcon, 1);
            }

            // With only a time limit, finalMessage is empty here and the first LateUpdate fills in
            // the time.
            TextEventLabel.SetText(finalMessage);
        }

		public void SetMark(Logic.NTable.NDynamic.CristalShop cristalShopFly)
		{
			if (cristalShopFly.UseCountLimit)
			{
			}

			if (cristalShopFly.UseTimeLimit)
			{
			}

			// 회전수 제한일 경우도 Sale 가능
			if (0 != cristalShopFly.Discount)
			{
				if(false == this.MarkLabel.gameObject.activeInHierarchy)
				{
					// 위에서 설정되지 않았다면.
				    MarkLabel.gameObject.SetActive(true);
				    MarkLabel.SetSprite("badge-percent");
				    TextSale.gameObject.SetActive(true);
				    // Example: a Discount of 150 shows "15%".
				    TextSale.SetText((cristalShopFly.Discount / 10.0f).ToString() + "%");
				}
			}
		}

		void LateUpdate()
		{
			if(false == eventTimeLimit)
			{
				return;
			}

			// Limits the refresh to once per real-time second.
			if (Time.realtimeSinceStartup < lastUpdateSec + 1)
			{
				return;
			}

			float deltaTime = Time.realtimeSinceStartup - lastUpdateSec;
			lastUpdateSec = Time.realtimeSinceStartup; 
			
			endSec = endSec - deltaTime;

            int curCount = 0;
            bool isEnd = false;

            // 회전수 제한을 체크함
            if (true == cristalShopFly.UseCountLimit)
            {
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out curCount);
                if (cristalShopFly.CountLimit.Count <= curCount)
                {
                    isEnd = true;

                    // 회전수가 다 되면 바로 끝내준다.
                    endSec = 0.0f;
                }
            }

			// Example: 90061 seconds left gives 1 day, 1 hour and 1 minute, and only the day count
			// is shown, because the largest non-zero unit wins.
			int day		= (int)((endSec) / 86400);
			int hour	= (int)((endSec - day * 86400) / 3600);
			int min		= (int)((endSec - day * 86400 - hour * 3600) / 60);

            string strMessage = string.Empty;

            // 1일 이상 남았을 경우는 0일이라고 표시
            if (0 < day) { strMessage = day + Language.Static.Instance.GetMessage("CristalShop_TimeLimit_Day"); }
            else if (0 < hour) { strMessage = hour + Language.Static.Instance.GetMessage("CristalShop_TimeLimit_Hour"); }
            else
            {
                if (0 <= min) { strMessage = min + Language.Static.Instance.GetMessage("CristalShop_TimeLimit_Minute"); }
            }


            // 회전수를 같이 사용할 경우
            if (true == cristalShopFly.UseCountLimit)
            {
                int remainCount = cristalShopFly.CountLimit.Count - curCount;
                // With both limits on, the remaining count replaces the time text on every tick.
                strMessage = remainCount + Language.Static.Instance.GetMessage("CristalShop_CountLimit_Desc");
            }

			// 남은 시간이 없을 경우
			if (0.0f >= endSec)
			{
				// Once endSec reaches 0 the countdown stops for good; a used-up count also sets
				// endSec to 0, and its sold-out mark and message then override the timeout ones.
				eventTimeLimit = false;
					
				// 할인율을 숨기고 시간제한 마크를 붙이고....
				TextSale.gameObject.SetActive(false);
				MarkLabel.gameObject.SetActive(true);
				MarkLabel.SetSprite("cash_label_timeout");
				strMessage = Language.Static.Instance.GetMessage("CristalShop_TimeLimit_End");

                if (true == isEnd)
                {
				    MarkLabel.SetSprite("cash_label_soldout");
                    strMessage = Language.Static.Instance.GetMessage("CristalShop_CountLimit_End");
                }
			}

	        TextEventLabel.SetText(strMessage);
		}
	}
}
