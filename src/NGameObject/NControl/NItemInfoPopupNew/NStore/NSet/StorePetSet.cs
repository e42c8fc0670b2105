/*
 * Fills in the store panel for a pet item sold through CristalShop and keeps its buy button and
 * countdown up to date. The owning popup calls InitSetting first, which hides the optional labels,
 * caches the shop row and resets the timer fields, and then Open, which shows the price and
 * applies gender, count-limit and time-limit rules to the buy button. MultipleOpen and
 * MultipleClose show one package entry as a side panel with no buy button. LateUpdate reads the
 * timer fields written by Open and refreshes the remaining-time text once per second.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NDynamic;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore;
using NGameProcess.NStatic.NFunction;
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopupNew.NStore.NSet
{
    using CristalShop = Logic.NTable.NDynamic.CristalShop;
    public class StorePetSet : ISet
    {
        public NCommon.BaseEquipSet BaseEquipSet;
        public CUIText TextCountLimit;
        public CUIText TextPeriod;
        public CUIText TextSellDesc;
        public CUIText Cost;
        public CUIButton BtnBuy;

        /// <summary>
        /// Shop row cached by InitSetting, so LateUpdate can re-check the count limit on every tick
        /// without searching the container again.
        /// </summary>
        private CristalShop cristalShopFly = null;
        /// <summary>
        /// True while a countdown runs. Open sets it, and LateUpdate clears it when the time limit
        /// or count limit ends the sale.
        /// </summary>
        private bool eventTimeLimit;
        /// <summary>
        /// Real time of the last countdown tick. Open sets it to 0, so the first LateUpdate passes
        /// the one-second gate at once.
        /// </summary>
        private float lastUpdateSec;
        /// <summary>
        /// After Open this holds the sale end as an absolute realtimeSinceStartup value. From the
        /// first tick on, it holds the seconds left.
        /// </summary>
        private float endSec;

        public StorePetSet()
            : base()
        {
        }

        /// <summary>
        /// Resets the panel to a hidden default before Open runs. The buy handler is bound to the
        /// shop index, and the close button is pushed on the back-button stack so the back key
        /// reaches it.
        /// </summary>
        public override void InitSetting(InfoData infoData)
        {
            CristalShopInfo csInfo = infoData as CristalShopInfo;

            TextCountLimit.gameObject.SetActive(false);
            TextPeriod.gameObject.SetActive(false);
            TextSellDesc.gameObject.SetActive(false);

            Cost.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);

            BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive(false);

            cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(csInfo.CristalShopIndex);
            eventTimeLimit = false;
            lastUpdateSec = Time.realtimeSinceStartup;
            endSec = 0f;

            BaseEquipSet.BtnClose.Handler = new Close();

            Cost.SetText(string.Empty);

            BtnBuy.Handler = new BtnDirectBuy(csInfo.CristalShopIndex);
            BtnBuy.SetReturnKey(string.Empty);

            StackBackButton.Push(BaseEquipSet.BtnClose);
        }

        /// <summary>
        /// Only DirectBuy passes the range check, because None, __Max__ and the multiple-view
        /// values such as PackageItemDetail lie outside (None, __Max__). In that case the method
        /// returns false and leaves the panel hidden by InitSetting.
        /// </summary>
        public override bool Open(InfoData infoData)
        {
            CristalShopInfo csInfo = infoData as CristalShopInfo;
            StoreInfo.OpenType openType = (StoreInfo.OpenType)csInfo.OpenType;

            if (openType <= StoreInfo.OpenType.None
                || StoreInfo.OpenType.__Max__ <= openType)
            {
                return false;
            }

            CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(csInfo.CristalShopIndex);

            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.PetInfo.BasePopupSetting(BaseEquipSet, infoData);

            Cost.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);

            // With a discount, the text becomes the struck-through list price, the percent and the
            // discounted price. For example, Price 1000, Discount 200 and discountPrice 800 show
            // 1,000 struck, (20.0%) and 800.
            string costString = string.Format("{0:n0}", cristalShop.Price);
            if (cristalShop.Price != cristalShop.discountPrice)
            {
                costString = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShop.Price, (cristalShop.Discount / 10f), cristalShop.discountPrice);
            }
            // A hot-time price that differs from both the list price and the discounted price
            // replaces the whole text with that price alone, dropping the strike-through.
            int hottimeDCPriceValue = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(cristalShop);
            if (cristalShop.Price != hottimeDCPriceValue
                && cristalShop.discountPrice != hottimeDCPriceValue)
            {
                costString = string.Format("{0:n0}", hottimeDCPriceValue);
            }
            Cost.SetText(costString);

            // Each check below that fails disables the button and sets its own return key, so the
            // last failing check decides the message shown.
            if (openType == StoreInfo.OpenType.DirectBuy)
            {
                BtnBuy.SetState(true, true);
            }

            // Check ItemInfo Gender
            #region
            Gender.Flyweight targetGender = null;
            // Takes the gender of the first package item whose equipment part has a gender. The
            // loop stops at the first item with a different gender, leaving the first gender as
            // the target.
            foreach (var item in cristalShop.PackageItemList)
            {
                CristalShop.PackageItemData fly = item;
                Item.BinaryFlyweight itemFly = fly.ItemFlyweight;

                if (itemFly.Equip.Null == false)
                {
                    if (itemFly.Equip.GenderRef != null)
                    {
                        Gender.Flyweight equipGender = itemFly.Equip.GenderRef;

                        if (targetGender == null)
                        {
                            targetGender = equipGender;
                        }
						else if (targetGender != equipGender)
						{
							break;
						}
                    }
                }
            }

            if (targetGender != null) 
            {
				if(!targetGender.Equals(Logic.Static.Entity.User.Property.Player.Gender))
				{
					BtnBuy.SetState(false, true);
					BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
				}
			}

            // The focused item is checked the same way, so a gendered focus item can block buying
            // even when no package entry has a gender.
            if (!csInfo.FocusItemFlyweight.Equip.Null && csInfo.FocusItemFlyweight.Equip.GenderRef != null)
            {
                if (!csInfo.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender))
                {
                    BtnBuy.SetState(false, true);
                    BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
                }
            }
            #endregion Check ItemInfo Gender

            // The period label is shown only for rows that have a period entry.
            if (cristalShop.PeriodFlyweight != null)
            {
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(csInfo.FocusItemFlyweight, cristalShop.PeriodFlyweight);

                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText);
            }

            if (cristalShop.UseCountLimit == true)
            {
                // An unrecognised buyer type leaves the limit label empty.
                string leftText = string.Empty;
                if (cristalShop.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    leftText = Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (cristalShop.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    leftText = Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }

                TextCountLimit.gameObject.SetActive(true);
                TextCountLimit.SetText(leftText);

                // NOTE_수량제한을 체크해서 제한 기회를 넘은 상품이라면 그 사실을 알리는공시 
                int countLimitTotCount = 0;
                // GetCountLimit returns, through its out value, the number of purchases counted so
                // far. Once that reaches the row's Count (for example 3 of 3), buying is disabled.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShop.CountLimit, out countLimitTotCount);

                if (cristalShop.CountLimit.Count <= countLimitTotCount)
                {
                    BtnBuy.SetState(false, true);
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            if (cristalShop.UseTimeLimit == true)
            {
                TextSellDesc.gameObject.SetActive(true);

                // The remaining server time is turned into an absolute real-time end, so later
                // ticks can measure it with the local clock. For example, opening at realtime 100
                // with 3600 s left gives endSec 3700.
                TimeSpan ts = cristalShop.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();

                eventTimeLimit = true;
                lastUpdateSec = 0f;
                endSec = Time.realtimeSinceStartup + (float)ts.TotalSeconds;
            }
            else if (cristalShop.ShowDateTime == true)
            {
                string timeLimitDesc = Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");

                int startYear = cristalShop.SellStartTime.Year;
                int startMonth = cristalShop.SellStartTime.Month;
                int startDay = cristalShop.SellStartTime.Day;
                string startTimeValue = startYear + "." + startMonth + "." + startDay;

                int endYear = cristalShop.SellEndTime.Year;
                int endMonth = cristalShop.SellEndTime.Month; ;
                int endDay = cristalShop.SellEndTime.Day;
                string endTimeValue = endYear + "." + endMonth + "." + endDay;

                string sellTimeValue = timeLimitDesc + startTimeValue + "~" + endTimeValue;

                TextSellDesc.gameObject.SetActive(true);
                TextSellDesc.SetText(sellTimeValue);
            }

            return true;
        }

		/// <summary>
		/// Handles only PackageItemDetail. It returns without changes when the shop row has no
		/// package items or when no entry matches MultipleItemFlyweight.
		/// </summary>
		public override void MultipleOpen(InfoData infoData)
        {
			StoreInfo.OpenType openType = (StoreInfo.OpenType)infoData.OpenType;
			if(openType != StoreInfo.OpenType.PackageItemDetail)
			{
				return;
			}

			CristalShopInfo csInfo = infoData as CristalShopInfo;
			CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(csInfo.CristalShopIndex);

			if(cristalShop.PackageItemList.Count == 0)
			{
				return;
			}

			bool exist = false;
			int price = 0;
			CristalShop.PackageItemData fly = null;
			// The first matching entry is used. Bonus entries keep a price of 0.
			foreach (var item in cristalShop.PackageItemList)
            {
                fly = item;
                if(fly.ItemFlyweight == csInfo.MultipleItemFlyweight)
				{
					exist = true;

					if(!fly.Bonus)
					{
						price = fly.Price;
					}
					break;
				}
			}

			if(!exist)
			{
				return;
			}

			infoData.MultipleItemFlyweight = csInfo.MultipleItemFlyweight;
			NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.PetInfo.MultipleBasePopupSetting(BaseEquipSet, infoData);

            Cost.gameObject.SetActive(true);
			// The buy button stays hidden, and the close button gets the package-list close
			// handler in place of the one set in InitSetting.
			BtnBuy.gameObject.SetActive(false);

			Cost.SetText(price);

            BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();
            // The shared equip panel and this set are both moved to the same x offset of -504.
            BaseEquipSet.transform.localPosition = new Vector3(-504f, 0f, 0f);
            transform.localPosition = new Vector3(-504f, 0f, 0f);


            // Here fly is the matched entry, because the loop broke on it.
            if (fly.PeriodFlyweight != null)
            {
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(fly.ItemFlyweight, fly.PeriodFlyweight);

                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText);
            }
        }

		/// <summary>
		/// Hides only the shared equip panel. StoreInfo deactivates this set's own object before
		/// calling this.
		/// </summary>
		public override void MultipleClose()
		{
			BaseEquipSet.gameObject.SetActive(false);
		}

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

		/// <summary>
		/// Unity calls this every frame. It does work only while a countdown runs, and then at most
		/// once per second of real time.
		/// </summary>
		private void LateUpdate()
		{
			if(eventTimeLimit == false)
			{
				return;
			}

			if(Time.realtimeSinceStartup < (lastUpdateSec + 1f)) // Update 1초마다 
			{
				return;
			}

			// The first tick after Open subtracts the whole time since startup, which turns the
			// absolute end into seconds left: 3700 - 100.02 leaves 3599.98. Later ticks subtract
			// only the gap between ticks.
			float deltaTime = Time.realtimeSinceStartup - lastUpdateSec;
			lastUpdateSec = Time.realtimeSinceStartup;

			endSec -= deltaTime; // 남은 시간 = deltaTime 감소함 

            bool limitCloseByCountLimit = false;
            // A count limit reached while the popup is open ends the countdown at once by zeroing
            // endSec.
            if (cristalShopFly.UseCountLimit) 
			{
				// 수량제한을 체크해서 제한 기회를 넘은 상품이라면 그 사실을 알리는공시
				int countLimitTotCount = 0;
				NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out countLimitTotCount);

				if(cristalShopFly.CountLimit.Count <= countLimitTotCount) {
					limitCloseByCountLimit = true;
					endSec = 0f;
				}
			}

			// Splits the whole seconds left using 30-day months and 360-day years. For example,
			// 90061 gives 1 day, 1 hour, 1 minute and 1 second. The seconds are computed but never
			// shown.
			int leftInt = (int)endSec; 

			int sec = (leftInt % 60); 
			int min = (leftInt / 60) % 60; 
			int hour = (leftInt / 3600) % 24; 
			int day = (leftInt / 86400) % 30; 
			int month = (leftInt / 2592000) % 12; 
			int year = leftInt / 31104000;

			string timeText = string.Empty;
			// Once a larger unit has been written, smaller units that are zero are written as 0,
			// so there are no gaps. Minutes are always appended.
			if (0 < year) 
			{
				timeText += year + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");
			}

			if (0 < month) 
			{
				timeText += month + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
			} 
			else if (String.IsNullOrEmpty(timeText) == false) 
			{
				timeText += "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
			}

			if (0 < day) 
			{
				timeText += day + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
			} 
			else if (String.IsNullOrEmpty(timeText) == false) 
			{
				timeText += "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
			}

			if (0 < hour) 
			{
				timeText += hour + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
			} 
			else if (String.IsNullOrEmpty(timeText) == false) 
			{
				timeText += "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
			}

			if (0 <= min) 
			{
				timeText += min + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min");
			}

			string timeDesc = Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");

			timeText = timeDesc + timeText; 
			// At or below zero, the label switches to the end message, ticking stops and buying is
			// disabled. The count-limit key replaces the time-limit key when the count limit
			// caused the end.
			if(endSec <= 0f)
			{
				timeText = Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
				eventTimeLimit = false;
				BtnBuy.SetState(false, true);
				BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");

                if (limitCloseByCountLimit)
                {
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

			TextSellDesc.SetText(timeText);
		}
	}
}
