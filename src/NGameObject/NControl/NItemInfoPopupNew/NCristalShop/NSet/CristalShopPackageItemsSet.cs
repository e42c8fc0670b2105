/*
 * Drives the cristal-shop version of the package item list panel, for one shop entry whose package
 * holds several items. It shows the price and the cart and buy buttons, and applies gender and
 * purchase-count limits, sale dates and a timed-sale countdown. InitSetting hides the widgets,
 * caches the entry for LateUpdate and wires the close, cart and buy handlers. Open then fills them
 * in, and later checks overwrite button states set by earlier ones. The single-item hooks do
 * nothing here, and LateUpdate runs the same once-a-second countdown as the etc panel.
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
    public class CristalShopPackageItemsSet : ISet
    {
        public BasePackageItemsSet  BasePackageItemsSet;    // 리스트 공통
        public UIBase.NComponent.CUIText TextCountLimit;       // 구입제한 텍스트
        public UIBase.NComponent.CUIText TextSellDesc;         // 판매 설명 텍스트
        public UIBase.NComponent.CUIText Cost;                 // 가격 텍스트      
        public UIBase.NComponent.CUIButton BtnCart;            // 장바구니 버튼
        public UIBase.NComponent.CUIButton BtnBuy;             // 구입 버튼

        /// <summary>
        /// Shop entry cached by InitSetting so LateUpdate can recheck the purchase limit on each
        /// tick.
        /// </summary>
        private CristalShop cristalShopFly;
        /// <summary>
        /// Countdown state: eventTimeLimit arms LateUpdate, lastUpdateSec holds the last refresh
        /// second, and endSec holds the remaining sale seconds.
        /// </summary>
        bool eventTimeLimit;
        float lastUpdateSec;
        float endSec;
        
        /// <summary>
        /// Must run before Open and before any LateUpdate. It turns the countdown off, points both
        /// buttons at the same shop index, and pushes the list's close button onto the back-button
        /// stack.
        /// </summary>
        public override void InitSetting(InfoData infoData)
        {
            PopupCristalShopInfo info = infoData as PopupCristalShopInfo;
            TextCountLimit.gameObject.SetActive(false);          
            TextSellDesc.gameObject.SetActive(false);
            Cost.gameObject.SetActive(false);
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);

            cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            eventTimeLimit = false;
            lastUpdateSec = Time.realtimeSinceStartup;
            endSec = 0.0f;

            // 버튼 이벤트 등록
            BasePackageItemsSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();

            Cost.SetText(string.Empty);

            BtnCart.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnCart(info.CristalShopIndex);
            BtnCart.SetReturnKey(string.Empty);
            BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnBuy(info.CristalShopIndex);
            BtnBuy.SetReturnKey(string.Empty);
            StackBackButton.Push(BasePackageItemsSet.BtnClose);
        }


        public override bool Open(InfoData infoData)
        {
            PopupCristalShopInfo info = infoData as PopupCristalShopInfo;

            CristalShopInfo.OpenType openType = (CristalShopInfo.OpenType)info.OpenType;
            // Out-of-range open types, at or below None or at or above __Max__, stop here before
            // anything is shown.
            if ((CristalShopInfo.OpenType.None >= openType) || (CristalShopInfo.OpenType.__Max__ <= openType))
            {
                return false;
            }

            CristalShop cristalShopData = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);

            // 팝업 설정
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.PackageItems.BasePopupSetting(BasePackageItemsSet, infoData, 5);

            // 여기서부터 다른 공통처리
            Cost.gameObject.SetActive(true);
            BtnCart.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);

            //가격
            string priceText = string.Format("{0:n0}", cristalShopData.Price);

            if (cristalShopData.Discount != 0)
            {
                // Discount is in tenths of a percent: Discount 155 shows as (15.5%) between the
                // grey struck-through price and the white discounted price.
                priceText = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShopData.Price, ((float)cristalShopData.Discount / 10), cristalShopData.discountPrice );
            }

            Cost.SetText(priceText);

            // 버튼 상태
            if (openType == CristalShopInfo.OpenType.CartMove)
            {
                // CartMove enables both buttons, and DirectBuy blocks the cart and sets its return
                // key. Other types keep the earlier states.
                BtnCart.SetState(true);
                BtnBuy.SetState(true);
            }            
            else if (openType == CristalShopInfo.OpenType.DirectBuy)
            {
                BtnCart.SetState(false);
                BtnCart.SetReturnKey("CristalShop_Onry_DirectBuy");
                BtnBuy.SetState(true);
            }

            // An empty package returns false after the price and buttons have already been made
            // visible above.
            if (cristalShopData.PackageItemList.Count == 0)
            {
                return false;
            }

            // 장비 아이템 아이디 성별 검사
            foreach (var itemData in cristalShopData.PackageItemList)
            {
                // Each gendered item in the package is checked on its own, so a single item for
                // the other gender is enough to disable both buttons.
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = itemData.ItemFlyweight;
                if ((false == itemFly.Equip.Null) &&
                    (null != itemFly.Equip.GenderRef) &&
                    (false == itemFly.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender)))
                {
                    BtnCart.SetState(false);
                    BtnCart.SetReturnKey("CashShop_InvalidGender");
                    BtnBuy.SetState(false);
                    BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
                }
            }
            

            // 구입제한
            if (cristalShopData.UseCountLimit)
            {
                string count = string.Empty;

                // The label names the buyer kind the limit counts. Other kinds leave it blank, but
                // it is still shown.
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
                // buyCount gets the amount already bought, and once it reaches Count both buttons
                // are blocked. This check runs after the gender check, so its return key overrides
                // the gender key.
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

                // Time left until the limit's end, measured against server-local time.
                TimeSpan sellEndRemineTime = cristalShopData.TimeLimitEndTime - ServerTime.LocalTime();

                eventTimeLimit = true;
                // Zeroing lastUpdateSec makes the first LateUpdate run at once and subtract the
                // full realtime clock. That cancels the realtime offset added to endSec here,
                // leaving the true remaining seconds.
                lastUpdateSec = 0.0f;
                endSec = Time.realtimeSinceStartup + (float)sellEndRemineTime.TotalSeconds;
            }
            else if (cristalShopData.ShowDateTime)
            {
                // Used only without a timed sale; dates are shown as year.month.day, unpadded, and
                // joined by a tilde.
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
        /// No single-item view is shown from this panel, so this hook and the following two do
        /// nothing.
        /// </summary>
        public override void MultipleOpen(InfoData infoData)
        {
        }

        public override void MultipleClose()
        {
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        /// <summary>
        /// Refreshes the countdown at most once per realtime second, subtracting the time that
        /// actually elapsed since the last refresh.
        /// </summary>
        void LateUpdate()
        {
            if (eventTimeLimit == false)
                return;

            if (Time.realtimeSinceStartup < (lastUpdateSec + 1))
                return;

            float elapsedTime = Time.realtimeSinceStartup - lastUpdateSec;
            lastUpdateSec = Time.realtimeSinceStartup;

            endSec = endSec - elapsedTime;

            // 구입한도 체크
            bool isBuyCountLimit = false;
            if (cristalShopFly.UseCountLimit)
            {
                // 제한 수량 보다 이미 구입한 수량이 많거나 같으면 구매 막기
                int buyCount = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out buyCount);

                if (cristalShopFly.CountLimit.Count <= buyCount)
                {
                    isBuyCountLimit = true;
                    // Reaching the purchase limit forces the sale to end on this tick.
                    endSec = 0.0f;
                }
            }

            // The split uses 60-second minutes, 24-hour days, 30-day months and 12-month years.
            // For example, 2,595,600 seconds gives 1 month, 0 days, 1 hour and 0 minutes.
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
            

            // Zero months, days or hours are printed as 0 only after a larger unit has been
            // written. Minutes are always printed and seconds never are, so the example reads 1
            // month 0 days 1 hour 0 minutes.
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
                // When time runs out, the end text replaces the countdown, the timer stops and
                // both buttons are disabled. A reached purchase limit swaps in its own return key.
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
