/*
 * Fills the store item-info popup for a cash-shop equipment entry. InitSetting hides every
 * optional widget, looks up the shop row by index and wires the close and direct-buy handlers.
 * Open then shows the price, the buy button and any period, purchase-limit and sale-time texts,
 * and disables buying on a gender mismatch or an exhausted purchase count. MultipleOpen instead
 * shows one item chosen from a package, with its own price and no buy button, and MultipleClose
 * hides the base layout. When the row is time-limited, Open arms a countdown that LateUpdate
 * redraws about once a second, using the shop row stored by InitSetting, until time or purchases
 * run out.
 */
using System;
using System.Collections.Generic;
using Logic.NTable.NDynamic;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using NGameProcess.NField.NFunction.NItemInfoPopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore;
using NGameProcess.NStatic.NFunction;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;

namespace NGameObject.NControl.NItemInfoPopupNew.NStore.NSet
{
    using CristalShop = Logic.NTable.NDynamic.CristalShop;
    /// <summary>
    /// purpose : 캐시 장비
    /// </summary>
    public class StoreCashEquipSet : ISet
    {
        /// <summary>
        /// Base equipment layout that Open fills through EquipInfo.BasePopupSetting and
        /// MultipleOpen through MultipleBasePopupSetting; its BtnClose is pushed on the back-button
        /// stack, and MultipleClose hides it.
        /// </summary>
        public BaseEquipSet BaseEquipSet;

        /// <summary>
        /// 구매갯수 제한 텍스트
        /// </summary>
        public UIBase.NComponent.CUIText TextCountLimit;
        /// <summary>
        /// 질 기간 텍스트
        /// </summary>
        public UIBase.NComponent.CUIText TextPeriod;
        /// <summary>
        /// 이벤트기간 텍스트
        /// </summary>
        public UIBase.NComponent.CUIText TextSellDesc;
        /// <summary>
        /// 가격 텍스트
        /// </summary>
        public UIBase.NComponent.CUIText Cost;
        /// <summary>
        /// 구매 버튼
        /// </summary>
        public UIBase.NComponent.CUIButton BtnBuy;

        /// <summary>
        /// Shop row stored by InitSetting and read by LateUpdate for the purchase-count check; Open
        /// and MultipleOpen look up their own local row by the same index instead of using this
        /// field.
        /// </summary>
        private Logic.NTable.NDynamic.CristalShop cristalShopFly;

        //시간제한일때
        private bool eventTimeLimit;
        /// <summary>
        /// Realtime of the last countdown redraw; Open sets it to 0 so that the first LateUpdate
        /// passes the one-second gate at once.
        /// </summary>
        private float lastUpdateSec;
        /// <summary>
        /// Open sets this to realtimeSinceStartup plus the seconds left; because lastUpdateSec is
        /// 0, the first LateUpdate subtracts the whole elapsed realtime, which leaves plain seconds
        /// remaining, and later ticks subtract only the time since the last redraw.
        /// </summary>
        private float endSec;

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="infoData">데이터</param>
        public override void InitSetting(InfoData infoData)
        {
            // Cast with as, so an argument that is not a CristalShopInfo becomes null and the
            // index read below throws a NullReferenceException.
            CristalShopInfo infoDataCashShop = infoData as CristalShopInfo;

            //메뉴셋팅함
            TextCountLimit.gameObject.SetActive(false);
            // Every optional widget starts hidden so that Open shows only the ones the shop row
            // calls for; the bind label is never shown again by this set.
            TextPeriod.gameObject.SetActive(false);
            TextSellDesc.gameObject.SetActive(false);
            Cost.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive(false);

            //초기화
            cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(infoDataCashShop.CristalShopIndex);
            // Countdown is off until Open finds a time-limited row, so a popup reused for another
            // item does not keep ticking.
            eventTimeLimit = false;
            lastUpdateSec = UnityEngine.Time.realtimeSinceStartup;
            endSec = 0f;

            //핸들러설정
            BaseEquipSet.BtnClose.Handler = new Close();

            //구매버튼 관련 초기화(항상 누를수 있는 구매버튼임)
            Cost.SetText(string.Empty);
            // Buy handler is bound to the shop index before Open decides whether the button is
            // enabled; clearing the return key drops any reason key left from an earlier disabled
            // state.
            BtnBuy.Handler = new BtnDirectBuy(infoDataCashShop.CristalShopIndex);
            BtnBuy.SetReturnKey(string.Empty);

            //엔터키 닫기버튼 설정
            StackBackButton.Push(BaseEquipSet.BtnClose);
        }

        /// <summary>
        /// 오픈
        /// </summary>
        /// <param name="infoData">데이터</param>
        /// <returns>오픈여부</returns>
        public override bool Open(InfoData infoData)
        {
            CristalShopInfo infoDataCashShop = infoData as CristalShopInfo;
            StoreInfo.OpenType type = (StoreInfo.OpenType)infoDataCashShop.OpenType;

            //DirectBuy 이외의 상점정보타입이 넘어온다면 리턴 FALSE
            if (type != StoreInfo.OpenType.DirectBuy)
            {
                // Only the DirectBuy open type is handled; returning false tells the caller that
                // this set did not open.
                return false;
            }

            //데이터를 가져옴
            Logic.NTable.NDynamic.CristalShop cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(infoDataCashShop.CristalShopIndex);

            //메뉴 셋팅
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.BasePopupSetting(this.BaseEquipSet, infoData);
            Cost.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);

            //금액텍스트(할인률을 적용한다)
            string priceText = string.Format("{0:n0}", cristalShopFly.Price);

            // Discount is divided by 10 and shown with one decimal, so Price 10000, discountPrice
            // 8000 and Discount 200 give a grey, struck-through 10,000, then a red (20.0%), then a
            // white 8,000.
            if (cristalShopFly.Price != cristalShopFly.discountPrice)
                priceText = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShopFly.Price, (cristalShopFly.Discount / 10.0f), cristalShopFly.discountPrice);

            // 핫타임 할인 표시
            var dc_price = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(cristalShopFly);
            // Hot-time price is used only when it differs from both the list price and the
            // discount price, and then it replaces the markup with a plain figure; Price 10000,
            // discountPrice 8000 and dc_price 7000 show just 7,000.
            if (cristalShopFly.Price != dc_price && cristalShopFly.discountPrice != dc_price)
                priceText = string.Format("{0:n0}", dc_price);

            Cost.SetText(priceText);

            //직접구매라면 버튼을 활성화 한다.
            if (type == StoreInfo.OpenType.DirectBuy)
            {
                // This test always holds here because every other type has already returned, so
                // the button starts enabled and the checks below may disable it.
                BtnBuy.SetState(true);
            }

            //성별에 맞지 않는것을 구매 버튼을 비활성화 시킴 - 패키지에서 장비가 둘 이상의 성별 모드 장비일 수 있으므로 이를 먼저 체크
            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight firstEquipGender = null;
            // The loop keeps the gender of the first equipment item that has one; a later item
            // with a different gender only ends the scan, so the check below always compares the
            // first gender found in list order.
            foreach (var packageItem in cristalShopFly.PackageItemList)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = packageItem.ItemFlyweight;
                if (!itemFlyweight.Equip.Null && itemFlyweight.Equip.GenderRef != null)
                {
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight currEquipGender = itemFlyweight.Equip.GenderRef;

                    if (firstEquipGender == null)
                        firstEquipGender = currEquipGender;
                    else if (firstEquipGender != currEquipGender)
                        break;
                }
            }

            // When no package item is gendered equipment, firstEquipGender stays null and buying
            // is not blocked here.
            if (firstEquipGender != null && !firstEquipGender.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                BtnBuy.SetState(false);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }

            //얼굴 커스텀 패키지인 경우도 검사 (낱개 장비가 패키지로 변한 경우)
            if ((!infoDataCashShop.FocusItemFlyweight.Equip.Null && infoDataCashShop.FocusItemFlyweight.Equip.GenderRef != null) &&
                !infoDataCashShop.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                // Second check on the focus item itself, independent of the package list; either
                // check alone disables buying with the same return key.
                BtnBuy.SetState(false);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }

            //기가 설정된게 있다면
            if (cristalShopFly.PeriodFlyweight != null)
            {
                // Period text is built from the focus item and the row's period entry.
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(infoDataCashShop.FocusItemFlyweight, cristalShopFly.PeriodFlyweight);

                //기간제 텍스트를 설정함
                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText);
            }

            //구 구매횟수 제한 텍스트를 구한다.
            if (cristalShopFly.UseCountLimit)
            {
                // Stays empty when the buyer is neither Account nor Character, so the label is
                // shown blank.
                string countLimitTextKey = string.Empty;

                //계정 제한 이라면
                if (cristalShopFly.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    countLimitTextKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (cristalShopFly.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    countLimitTextKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }

                //구매에 횟수제한이 있다면 횟수제한 텍스트를 설정해준다.
                TextCountLimit.gameObject.SetActive(true);
                TextCountLimit.SetText(countLimitTextKey);

                //제한 횟수를 가져옴
                int countLimit = 0;
                // GetCountLimit writes its result into countLimit; when the row's Count is at or
                // below it (for example Count 3 and countLimit 3), buying is disabled.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out countLimit);

                //구매횟수 제한을 넘어선 경우
                if (cristalShopFly.CountLimit.Count <= countLimit)
                {
                    BtnBuy.SetState(false);
                    // Set after the gender checks, so this key replaces a gender key when both
                    // conditions apply.
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            //시간제한 텍스트를 구함
            if (cristalShopFly.UseTimeLimit)
            {
                TextSellDesc.gameObject.SetActive(true);
                // Time left is measured against server time; an end time already past gives a
                // negative span, and the first LateUpdate then ends the countdown at once.
                TimeSpan countDownSpan = cristalShopFly.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();

                //카운트 다운을 해야함.
                eventTimeLimit = true;

                lastUpdateSec = 0f;
                // For example, realtime 500 and 3600 seconds left give endSec 4100; the first
                // LateUpdate at about 500 subtracts about 500, leaving about 3600.
                endSec = UnityEngine.Time.realtimeSinceStartup + (float)(countDownSpan.TotalSeconds);
            }
            else if (cristalShopFly.ShowDateTime)
            {
                string dateTimeKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");

                int starY = cristalShopFly.SellStartTime.Year;
                int starM = cristalShopFly.SellStartTime.Month;
                int starD = cristalShopFly.SellStartTime.Day;

                // Dates are written as year.month.day without zero padding, joined by a tilde and
                // placed after the localized description.
                string startText = starY + "." + starM + "." + starD;

                int endY = cristalShopFly.SellEndTime.Year;
                int endM = cristalShopFly.SellEndTime.Month;
                int endD = cristalShopFly.SellEndTime.Day;

                string endText = endY + "." + endM + "." + endD;

                string dateTimeText = dateTimeKey + startText + "~" + endText;

                TextSellDesc.gameObject.SetActive(true);
                TextSellDesc.SetText(dateTimeText);
            }

            // Any DirectBuy open returns true, whether or not the buy button ended up enabled.
            return true;
        }

        /// <summary>
        /// 멀티플 오픈
        /// </summary>
        /// <param name="infoData">데이터</param>
        public override void MultipleOpen(InfoData infoData)
        {
            //캐시샵에서 아이템 정보를 볼때만 멀티플 처리를 한다.
            if ((StoreInfo.OpenType)infoData.OpenType != StoreInfo.OpenType.PackageItemDetail)
                return;

            //멀티플 하나 전의 정보는 무조건 캐시샵 데이터를 가지고 있음
            CristalShopInfo cashShopInfo = infoData as CristalShopInfo;

            //패키지 타입
            Logic.NTable.NDynamic.CristalShop cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cashShopInfo.CristalShopIndex);

            //만약 캐시 샵에서 패키지가 없다면 끝냄
            if (cristalShopFly.PackageItemList.Count == 0)
                return;

            //확인
            bool find = false;
            int price = 0;
            CristalShop.PackageItemData packageItemInfo = null;

            // Matching is by reference to MultipleItemFlyweight and the first match wins; a Bonus
            // item is priced 0, and any other item shows its own package Price.
            foreach (CristalShop.PackageItemData packageItemData in cristalShopFly.PackageItemList)
            {
                packageItemInfo = packageItemData;

                //같은 아이템 인스턴스를 가지고 있는 녀석을 찾는다.
                if (packageItemInfo.ItemFlyweight == cashShopInfo.MultipleItemFlyweight)
                {
                    find = true;

                    //보너스 아이템이 아니라면 - 0원으로 표시
                    if (!packageItemInfo.Bonus)
                    {
                        price = packageItemInfo.Price;
                    }
                    else
                    {
                        price = 0;
                    }

                    break;
                }
            }

            //찾은게 없다면 끝냄
            if (find == false)
                return;

            //멀티 아이템 셋팅
            //멀티 아이템 옵션 설정
            infoData.MultipleItemFlyweight = cashShopInfo.MultipleItemFlyweight;
            // Fills the base layout for the chosen package item rather than for the whole shop
            // row.
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.MultipleBasePopupSetting(this.BaseEquipSet, infoData);

            Cost.gameObject.SetActive(true);
            // Buy button stays hidden, so this view only shows the item and its price.
            BtnBuy.gameObject.SetActive(false);

            Cost.SetText(price);

            //닫기 버튼 핸들러 설정
            this.BaseEquipSet.BtnClose.Handler = new BtnClose();

            //가격표의 위치를 원점 위치에서 왼쪽으로 504 만큼 옮김
            this.BaseEquipSet.transform.localPosition = new UnityEngine.Vector3(-504.0f, 0.0f, 0.0f);
            // Both the base layout and this set are moved to local x -504, with y and z reset to
            // 0.
            transform.localPosition = new UnityEngine.Vector3(-504.0f, 0.0f, 0.0f);

            //기가 설정된게 있다면
            if (packageItemInfo.PeriodFlyweight != null)
            {
                // packageItemInfo still holds the matched item, because the loop broke on it and
                // the method returns when nothing matched.
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(packageItemInfo.ItemFlyweight, packageItemInfo.PeriodFlyweight);

                //기간제 텍스트를 설정함
                this.TextPeriod.gameObject.SetActive(true);
                this.TextPeriod.SetText(periodText);
            }
        }

        /// <summary>
        /// 멀티플 클로즈
        /// </summary>
        public override void MultipleClose()
        {
            //닫기 버튼이 없으므로 끔
            BaseEquipSet.gameObject.SetActive(false);
        }

        /// <summary>
        /// 강화 이펙트 시작
        /// </summary>
        /// <param name="infoData">데이터</param>
        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        #region 시간제한 및 구매 횟수제한 - 이벤트 후원 기간 카운트 출력용 코드

        /// <summary>
        /// 레이트 업데이트
        /// </summary>
        void LateUpdate()
        {
            // Unity calls this every frame, but it does nothing unless Open armed a countdown that
            // has not yet ended.
            if (eventTimeLimit == false)
                return;

            //아직 1초가 지나지 않았으면 안된다
            if (UnityEngine.Time.realtimeSinceStartup < (lastUpdateSec + 1f))
                return;

            //1초가 지남
            float deltaSec = UnityEngine.Time.realtimeSinceStartup - lastUpdateSec;

            //갱신시간 체크후 - 초단위로 끊음
            lastUpdateSec = UnityEngine.Time.realtimeSinceStartup;

            //끝까지 남은 시간 갱신
            endSec = endSec - deltaSec;

            //구매 횟수가 제한에 걸렸는가?
            bool isEndCount = false;

            //계산
            if (cristalShopFly.UseCountLimit)
            {
                //구매 횟수 제한 체크
                int countLimit = 0;
                // Purchase count is rechecked on each tick, so running out of purchases ends the
                // countdown by forcing endSec to 0, even with time left.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out countLimit);

                //구매 횟수를 모두 소진했다면 시간제한 이벤트를 종료한다.
                if (cristalShopFly.CountLimit.Count <= countLimit)
                {
                    isEndCount = true;
                    endSec = 0.0f;
                }
            }

            //value는 초 단위다
            int seconds = (int)(endSec);

            //분 초
            int minute = seconds % 60;
            // Each variable holds the next smaller unit than its name: minute holds seconds, hour
            // holds minutes, day holds hours, month holds days (30 per month) and year holds
            // months (12 per year); 93784 seconds gives minute 4, hour 3, day 2, month 1 and year
            // 0.
            int hour = (seconds / 60) % 60;
            int day = ((seconds / 60) / 60) % 24;
            int month = ((((seconds / 60) / 60) / 24) % 30);
            int year = ((((((seconds / 60) / 60) / 24) / 30) % 12));
            // century counts 360-day years; the seconds remainder is never displayed, so the text
            // stops at minutes.
            int century = (((((seconds / 60) / 60) / 24) / 30) / 12);

            //앞에꺼 연도
            string prefix = string.Empty;

            // Each count is paired with the message key for the unit it holds. Units above the
            // first nonzero one are left out, zeros after it are written as 0, and minutes are
            // added whenever the value is not negative, so 93784 seconds reads as 1 day, 2 hours,
            // 3 minutes.
            if (0 < century)
                prefix = century + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");

            //이월
            if (0 < year)
                prefix = prefix + year + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
            else if (string.IsNullOrEmpty(prefix) == false)
                prefix = prefix + "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");

            //이월
            if (0 < month)
                prefix = prefix + month + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
            else if (string.IsNullOrEmpty(prefix) == false)
                prefix = prefix + "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");

            //이월
            if (0 < day)
                prefix = prefix + day + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
            else if (string.IsNullOrEmpty(prefix) == false)
                prefix = prefix + "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");

            //이월
            if (0 <= hour)
                prefix = prefix + hour + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min");

            // Localized description goes in front of the time parts.
            string surfix = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");
            prefix = surfix + prefix;

            //종료시간이 다 되었다면
            if (0f >= endSec)
            {
                // At zero or fewer seconds, the whole text becomes the end message, the countdown
                // stops and buying is disabled.
                prefix = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");

                eventTimeLimit = false;

                //버튼 비활성화
                BtnBuy.SetState(false);
                BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");

                //구매 횟수제한을 넘어선 경우
                if (isEndCount)
                {
                    // When exhausted purchases caused the end, the count-limit key overwrites the
                    // time-limit key.
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            // Written on every tick that passes the one-second gate, including the one that shows
            // the end message.
            TextSellDesc.SetText(prefix);
        }

        #endregion
    }
}
