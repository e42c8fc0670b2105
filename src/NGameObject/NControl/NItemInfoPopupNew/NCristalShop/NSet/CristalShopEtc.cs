/*
 * Drives the cristal-shop version of the item info popup's etc panel for one shop entry. It shows
 * the price and the cart and buy buttons, applies gender and purchase-count restrictions, and
 * fills in period text, sale dates or a timed-sale countdown. InitSetting must run first: it hides
 * every widget, caches the shop entry for LateUpdate, and wires the close, cart and buy handlers.
 * Open then shows and enables what the entry needs, and later checks overwrite button states set
 * by earlier ones. MultipleOpen reuses the panel for one item picked from a package, and
 * LateUpdate refreshes the remaining-sale text about once a second once Open has armed it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NTable.NDynamic;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupCristalShopInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
using static Swift.Infra.Clock.Static;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop;

namespace NGameObject.NControl.NItemInfoPopupNew.NCristalShop.NSet
{
    using CristalShop = Logic.NTable.NDynamic.CristalShop;
    public class CristalShopEtc : ISet
    {
        public BaseEtc              BaseEtc;            // 기타공통
        public UIBase.NComponent.CUIText TextCountLimit;       // 구입제한 텍스트
        public UIBase.NComponent.CUIText TextPeriod;           // 기간 텍스트
        public UIBase.NComponent.CUIText TextSellDesc;         // 판매 설명 텍스트
        public UIBase.NComponent.CUIText Cost;                 // 가격 텍스트
        public UIBase.NComponent.CUIButton BtnCart;            // 장바구니 버튼
        public UIBase.NComponent.CUIButton BtnBuy;             // 구입 버튼

        /// <summary>
        /// Shop entry looked up in InitSetting; LateUpdate reads its purchase-count limit on each
        /// countdown tick.
        /// </summary>
        CristalShop cristalShopFly;
        /// <summary>
        /// Set only by Open when the entry has a time limit. While false, LateUpdate does nothing,
        /// and it is cleared once the sale has ended.
        /// </summary>
        bool eventTimeLimit;
        /// <summary>
        /// Realtime second of the last countdown refresh; LateUpdate waits until at least one
        /// second has passed since it.
        /// </summary>
        float lastUpdateSec;
        /// <summary>
        /// Remaining sale seconds, decreased by elapsed realtime in LateUpdate; zero or below means
        /// the sale is over.
        /// </summary>
        float endSec;

        /// <summary>
        /// Resets the panel to a hidden, non-timed state before Open decides what to show. The cart
        /// and buy handlers both carry the shop index so they act on the same entry, and the close
        /// button is pushed onto the back-button stack.
        /// </summary>
        public override void InitSetting(InfoData infoData)
        {
            PopupCristalShopInfo info = infoData as PopupCristalShopInfo;
            TextCountLimit.gameObject.SetActive(false);
            TextPeriod.gameObject.SetActive(false);
            TextSellDesc.gameObject.SetActive(false);
            Cost.gameObject.SetActive(false);
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            BaseEtc.Bind.gameObject.SetActive(false);

            cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            eventTimeLimit = false;
            lastUpdateSec = Time.realtimeSinceStartup;
            endSec = 0.0f;


            // 버튼 이벤트 등록
            BaseEtc.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();

            Cost.SetText(string.Empty);

            BtnCart.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnCart(info.CristalShopIndex);
            BtnCart.SetReturnKey(string.Empty);
            BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnBuy(info.CristalShopIndex);
            BtnBuy.SetReturnKey(string.Empty);
            StackBackButton.Push(BaseEtc.BtnClose);
        }

        public override bool Open(InfoData infoData)
        {
            PopupCristalShopInfo info = infoData as PopupCristalShopInfo;

            CristalShopInfo.OpenType openType = (CristalShopInfo.OpenType)info.OpenType;
            // Rejects open types at or below None or at or above __Max__; on false the widgets
            // stay as InitSetting hid them.
            if ((CristalShopInfo.OpenType.None >= openType) || (CristalShopInfo.OpenType.__Max__ <= openType))
            {
                return false;
            }            

            CristalShop cristalShopData = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);

            // 팝업 설정
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Etc.BasePopupSetting(BaseEtc, infoData);

            // 설명 내용            
            Cost.gameObject.SetActive(true);
            BtnCart.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);

            //가격
            string priceText = string.Format("{0:n0}", cristalShopData.Price);

            // Discount is read in tenths of a percent: Price 1000, Discount 200 and discountPrice
            // 800 render a grey struck-through 1,000, a red (20.0%) and a white 800.
            if (cristalShopData.Discount != 0)
            {
                priceText = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShopData.Price, ((float)cristalShopData.Discount / 10), cristalShopData.discountPrice);
            }

            Cost.SetText(priceText);       

            // CartMove enables both buttons, and DirectBuy disables the cart and sets its return
            // key. Any other valid type leaves the button states unchanged.
            if (openType == CristalShopInfo.OpenType.CartMove)
            {
                BtnCart.SetState(true);
                BtnBuy.SetState(true);
            }
            else if (openType == CristalShopInfo.OpenType.DirectBuy)
            {
                BtnCart.SetState(false);
                BtnCart.SetReturnKey("CristalShop_Onry_DirectBuy");
                BtnBuy.SetState(true);
            }

            // 장비 아이템 아이디 성별 검사
            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderFly = null;
            // Finds the gender of the package's gendered equipment. The first gender found is
            // kept, and the loop stops at the first item with a different one, so a male item
            // followed by a female one leaves genderFly on male.
            foreach (var itemData in cristalShopData.PackageItemList)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = itemData.ItemFlyweight;
                if ((false == itemFly.Equip.Null) &&
                    (null != itemFly.Equip.GenderRef))
                {
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight tempGenderFly = itemFly.Equip.GenderRef;
                    if (genderFly == null)
                    {
                        genderFly = tempGenderFly;
                    }
                    else if (genderFly != tempGenderFly)
                    {
                        break;
                    }
                }
            }

            // 겹치지 않고 실제 검사해야 하는 장비아이템이 성별을 가지면 검사
            if ((null != genderFly) &&
                (false == genderFly.Equals(Logic.Static.Entity.User.Property.Player.Gender)))
            {
                // Reached only when that packaged gender is not the player's; both buttons are
                // disabled with the gender return keys.
                BtnCart.SetState(false);
                BtnCart.SetReturnKey("CashShop_InvalidGender");
                BtnBuy.SetState(false);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }

            // 기존성별 검사
            if ((false == info.FocusItemFlyweight.Equip.Null) &&
                (null != info.FocusItemFlyweight.Equip.GenderRef) &&
                (false == info.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender)))
            {
                // The focused item itself is checked the same way, so a single gendered item
                // blocks purchase even when it is not in a package.
                BtnCart.SetState(false);
                BtnCart.SetReturnKey("CashShop_InvalidGender");
                BtnBuy.SetState(false);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }

            // 기간
            if (cristalShopData.PeriodFlyweight != null)
            {
                // Period text is built from the focused item together with the entry's period
                // data.
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(info.FocusItemFlyweight, cristalShopData.PeriodFlyweight);
                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText);
            }

            // 구입제한
            if (cristalShopData.UseCountLimit)
            {
                string count = string.Empty;

                // The label depends on whether the limit counts per account or per character. Any
                // other buyer kind leaves the text empty, but it is still shown.
                if (cristalShopData.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    count = Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (cristalShopData.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    count = Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }

                TextCountLimit.gameObject.SetActive(true);
                TextCountLimit.SetText(count);

                // 제한 수량 보다 이미 구입한 수량이 많거나 같으면 구매 막기
                int buyCount = 0;
                // buyCount is filled with the amount already bought against this limit; with Count
                // 3 and buyCount 3, both buttons are blocked. This runs after the gender checks,
                // so its return key replaces theirs.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopData.CountLimit, out buyCount);

                if (cristalShopData.CountLimit.Count <= buyCount)
                {
                    BtnCart.SetState(false);
                    BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    BtnBuy.SetState(false);
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                } 
            }

            // 판매기간
            if (cristalShopData.UseTimeLimit)
            {
                TextSellDesc.gameObject.SetActive(true);

                // Remaining time is measured from the server-local time to the limit's end.
                TimeSpan sellEndRemineTime = cristalShopData.TimeLimitEndTime - ServerTime.LocalTime();

                eventTimeLimit = true;
                // lastUpdateSec is zeroed so the next LateUpdate refreshes at once and subtracts
                // the whole realtime clock. Opened at realtime 100 with 3600 s left, endSec is
                // 3700, and a tick at 100.5 subtracts 100.5 to leave 3599.5.
                lastUpdateSec = 0.0f;
                endSec = Time.realtimeSinceStartup + (float)sellEndRemineTime.TotalSeconds;
            }
            else if (cristalShopData.ShowDateTime)
            {
                // Used only when there is no timed sale. Start and end are written as
                // year.month.day without zero padding and joined by a tilde.
                string textDesc = Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");
                int sellStartTimeYear = cristalShopData.SellStartTime.Year;
                int sellStartTimeMonth = cristalShopData.SellStartTime.Month;
                int sellStartTimeDay = cristalShopData.SellStartTime.Day;

                string startDate = sellStartTimeYear + "." + sellStartTimeMonth + "." + sellStartTimeDay;


                int sellEndTimeYear = cristalShopData.SellEndTime.Year;
                int sellEndTimeMonth = cristalShopData.SellEndTime.Month;
                int sellEndTimeDay = cristalShopData.SellEndTime.Day;

                string endDate = sellEndTimeYear + "." + sellEndTimeMonth + "." + sellEndTimeDay;

                string desc = textDesc + startDate + "~" + endDate;

                TextSellDesc.gameObject.SetActive(true);
                TextSellDesc.SetText(desc);
            }          

            return true;
        }

        /// <summary>
        /// Shows a single item picked from a package list; only the PackageItemDetail open type
        /// with a non-empty package continues.
        /// </summary>
        public override void MultipleOpen(InfoData infoData)
        {
            // 1세트에서는 사용하지 않는 캐쉬구입 다중 구입품목 팝업
            CristalShopInfo.OpenType openType = (CristalShopInfo.OpenType)infoData.OpenType;

            if (openType != CristalShopInfo.OpenType.PackageItemDetail)
            {
                return;
            }

            PopupCristalShopInfo info = infoData as PopupCristalShopInfo;
            CristalShop cristalShopData = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);

            if (0 == cristalShopData.PackageItemList.Count)
            {
                return;
            }

            bool isPackageItem = false;
            int bonusPrice = 0;
            CristalShop.PackageItemData selectData = null;
            // Stops at the package entry whose item matches the requested one, and selectData then
            // holds that entry. Bonus items keep a price of 0; other items show their own package
            // price.
            foreach (var packageItemData in cristalShopData.PackageItemList)
            {
                selectData = packageItemData;
                if (packageItemData.ItemFlyweight == info.MultipleItemFlyweight)
                {                    
                    isPackageItem = true;

                    if (false == packageItemData.Bonus)
                    {
                        bonusPrice = packageItemData.Price;
                    }
                    
                    break;
                }
            }

            // When the requested item is not in the package, the panel is left unchanged.
            if (isPackageItem == false)
                return;

            infoData.MultipleItemFlyweight = info.MultipleItemFlyweight;

            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Etc.MultipleBasePopupSetting(BaseEtc, infoData);

            Cost.gameObject.SetActive(true);
            // Cart and buy stay hidden, so this view shows only the item, its price and its
            // period.
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);

            Cost.SetText(bonusPrice);

            // Closing this view uses the package-list close handler instead of the common one set
            // in InitSetting.
            BaseEtc.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();

            BaseEtc.transform.localPosition = new Vector3(-504, 0, 0);
            transform.localPosition = new Vector3(-504, 0, 0);

            // 기간
            if (selectData.PeriodFlyweight != null)
            {
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(selectData.ItemFlyweight, selectData.PeriodFlyweight);
                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText);
            }
        }

        public override void MultipleClose()
        {
            BaseEtc.gameObject.SetActive(false);
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        /// <summary>
        /// Unity calls this every frame after Update. It refreshes the sale countdown at most once
        /// per realtime second and ends the sale when time runs out or the purchase limit is
        /// reached.
        /// </summary>
        void LateUpdate()
        {
            if (eventTimeLimit == false)
                return;

            if (Time.realtimeSinceStartup < (lastUpdateSec + 1))
                return;

            float elapsedTime = Time.realtimeSinceStartup - lastUpdateSec;
            lastUpdateSec = Time.realtimeSinceStartup;

            // Subtracting the real elapsed time rather than a fixed second keeps the countdown
            // accurate when ticks arrive late.
            endSec = endSec - elapsedTime;

            // 구입한도 체크
            bool isBuyCountLimit = false;
            if (cristalShopFly.UseCountLimit)
            {                
                // 제한 수량 보다 이미 구입한 수량이 많거나 같으면 구매 막기
                int buyCount = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out buyCount);

                // Reaching the purchase limit ends the countdown on this tick by forcing endSec to
                // 0.
                if (cristalShopFly.CountLimit.Count <= buyCount)
                {
                    isBuyCountLimit = true;
                    endSec = 0.0f;
                }
            }

            // Truncated seconds are split using 60-second minutes, 24-hour days, 30-day months and
            // 12-month years. For example, 90061 gives 1 day, 1 hour, 1 minute, 1 second, and
            // nothing larger.
            int roundSec = (int)endSec;

            int updateSec = roundSec % 60;
            int updateMin = (roundSec / 60) % 60;
            int updateHour = (roundSec / 60 / 60) % 24;
            int updateDay = (roundSec / 60 / 60 / 24) % 30;
            int updateMonth = (roundSec / 60 / 60 / 24 / 30) % 12;
            int updateYear = roundSec / 60 / 60 / 24 / 30 / 12; ;

            string sellDesc = string.Empty;
            if (0 < updateYear)
            {
                sellDesc = updateYear + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year"); // 년
            }


            // A zero month, day or hour is written as 0 only after a larger unit has already been
            // written, so leading zero units are dropped. Minutes are always appended and seconds
            // never are, so 90061 reads as 1 day 1 hour 1 minute, with unit words taken from the
            // language table.
            if (0 < updateMonth)
            {
                sellDesc = sellDesc + updateMonth + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month"); // 월
            }
            else
            {
                if (string.IsNullOrEmpty(sellDesc) == false)
                {
                    sellDesc = sellDesc + "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month"); // 월
                }
            }

            if (0 < updateDay)
            {
                sellDesc = sellDesc + updateDay + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day"); // 일
            }
            else
            {
                if (string.IsNullOrEmpty(sellDesc) == false)
                {
                    sellDesc = sellDesc + "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day"); // 일
                }
            }

            if (0 < updateHour)
            {
                sellDesc = sellDesc + updateHour + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour"); // 시간
            }
            else
            {
                if (string.IsNullOrEmpty(sellDesc) == false)
                {
                    sellDesc = sellDesc + "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour"); // 시간
                }
            }

            if (0 <= updateMin)
            {
                sellDesc = sellDesc + updateMin + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min"); // 분
            }

            string sellDescStart = Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");
            sellDesc = sellDescStart + sellDesc;

            // 판매 종료시 처리
            if (0.0f >= endSec)
            {
                // Once time is out, the end message replaces the countdown, the timer stops and
                // both buttons are disabled. If the purchase limit caused the end, its return key
                // replaces the time-limit one.
                sellDesc = Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
                eventTimeLimit = false;
                BtnCart.SetState(false);
                BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
                BtnBuy.SetState(false);
                BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");

                // 판매 갯수가 세팅 됬다면
                if (isBuyCountLimit == true)
                {
                    BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            TextSellDesc.SetText(sellDesc);
        }
    }
}
