/*
 * Fills the shop info popup for an equipment entry. InitSetting hides the optional labels and
 * buttons, looks up the shop entry and wires the close, cart and buy handlers. Open then shows
 * price, button states and the period, count-limit and sale-time labels for the CartMove and
 * DirectBuy cases. MultipleOpen instead shows one item of a package beside another panel. For
 * time-limited entries, Open arms a countdown that LateUpdate refreshes about once a second until
 * it ends. LateUpdate reads the entry stored by InitSetting, so InitSetting must run first.
 */
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupCristalShopInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
using static Swift.Infra.Clock.Static;
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopupNew.NCristalShop.NSet
{
    /// <summary>
    /// Panel set for an equipment shop entry. The widget fields are assigned from outside, and the
    /// popup calls InitSetting before Open or MultipleOpen.
    /// </summary>
    public class CristalShopEquipSet : ISet
    {
        /// <summary>
        /// Shared equipment layout: item details, bind label and close button. It is filled by the
        /// EquipInfo helpers in Open and MultipleOpen.
        /// </summary>
        public NCommon.BaseEquipSet BaseEquipSet;

        public CUIText TextCountLimit;
        public CUIText TextPeriod;
        public CUIText TextSellDesc;

        public CUIText Cost;
        public CUIButton BtnCart;
        public CUIButton BtnBuy;

        /// <summary>
        /// Shop entry looked up in InitSetting. LateUpdate re-checks its count limit on every
        /// countdown tick. Open and MultipleOpen look the entry up again into their own locals.
        /// </summary>
        Logic.NTable.NDynamic.CristalShop cristalShopFly;
        /// <summary>
        /// True while a sale-time countdown is running. Open sets it for time-limited entries, and
        /// LateUpdate clears it once endSec reaches zero.
        /// </summary>
        bool eventTimeLimit = false;
        /// <summary>
        /// Realtime, in seconds, of the last countdown refresh. LateUpdate skips frames until one
        /// second has passed since this value.
        /// </summary>
        float lastUpdateSec;
        /// <summary>
        /// Seconds left in the sale once the first LateUpdate tick has run. Before that tick it
        /// holds an offset value; see Open.
        /// </summary>
        float endSec;

        /// <summary>
        /// Resets every optional widget and the countdown state, so a reused panel shows nothing
        /// left over from an earlier entry before Open or MultipleOpen turn on what applies.
        /// </summary>
        public override void InitSetting(InfoData infoData)
        {
            PopupCristalShopInfo data = infoData as PopupCristalShopInfo;


            // Time Limit
            TextCountLimit.gameObject.SetActive(false);
            TextPeriod.gameObject.SetActive(false);
            TextSellDesc.gameObject.SetActive(false);

            // Bottom.
            Cost.gameObject.SetActive(false);
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);

            // Bindingラベルをスタック外で初期化
            BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive(false);

            // The entry is keyed by CristalShopIndex. The cart and buy handlers below receive that
            // same index.
            cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(data.CristalShopIndex);

            // Stops any countdown from an earlier entry. Otherwise LateUpdate would keep
            // overwriting TextSellDesc.
            eventTimeLimit = false;
            lastUpdateSec = Time.realtimeSinceStartup;
            endSec = 0f;

            // Default close handler. MultipleOpen swaps in the package-list close handler when
            // this panel shows a package item.
            BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();

            Cost.SetText(string.Empty, false);

            // Both handlers are created with the shop index. Their return keys are cleared, so
            // only the checks in Open and LateUpdate set a key.
            BtnCart.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnCart(data.CristalShopIndex);
            BtnCart.SetReturnKey(string.Empty);

            BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnBuy(data.CristalShopIndex);
            BtnBuy.SetReturnKey(string.Empty);

            // Registers the close button on the back-button stack. The back action can then reach
            // it.
            StackBackButton.Push(BaseEquipSet.BtnClose);
        }

        /// <summary>
        /// Returns false for open types other than CartMove and DirectBuy, before touching any
        /// widget. Otherwise it fills the panel and returns true.
        /// </summary>
        public override bool Open(InfoData infoData)
        {
            PopupCristalShopInfo data = infoData as PopupCristalShopInfo;

            CristalShopInfo.OpenType type = (CristalShopInfo.OpenType)data.OpenType;

            switch (type)
            {
                case CristalShopInfo.OpenType.CartMove:
                case CristalShopInfo.OpenType.DirectBuy:
                break;

                default:
                return false;
            }

            Logic.NTable.NDynamic.CristalShop cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(data.CristalShopIndex);

            // The shared equipment fields are filled first. The shop-specific widgets below are
            // then set on top of them.
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.BasePopupSetting(BaseEquipSet, infoData);

            //=======================================
            // 価格
            Cost.gameObject.SetActive(true);
            BtnCart.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);
            string costText = string.Format("{0:n0}", cristalShopFly.Price);

            if (cristalShopFly.Discount != 0)
            {
                // With a discount, the bracket tags show the list price struck through, then the
                // percentage, then the discounted price. Example: Price 1200, Discount 200,
                // discountPrice 960 gives "1,200" struck, "(20.0%)", "960". Discount is stored in
                // tenths of a percent.
                costText = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShopFly.Price, cristalShopFly.Discount / 10f, cristalShopFly.discountPrice);
            }
            Cost.SetText(costText, false);

            // The checks below run in order: open type, package gender, focus-item gender, count
            // limit. When several fail, the return key left on each button comes from the last
            // failing check.
            switch (type)
            {
                case CristalShopInfo.OpenType.CartMove:
                BtnCart.SetState(true, true);
                BtnBuy.SetState(true, true);
                break;
                case CristalShopInfo.OpenType.DirectBuy:
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("CristalShop_Onry_DirectBuy");
                BtnBuy.SetState(true, true);
                break;
            }
            //=======================================
            // 性別
            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight GenderFlyweight = null;
            // Takes the first gendered equipment item in the package. The loop stops early when a
            // later item has a different gender, and the first gender found is kept for the check
            // below.
            foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData item in cristalShopFly.PackageItemList)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.ItemFlyweight;
                if (!itemFlyweight.Equip.Null && itemFlyweight.Equip.GenderRef != null)
                {
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight searchItemGenderFlyweight = itemFlyweight.Equip.GenderRef;
                    if (GenderFlyweight == null)
                    {
                        GenderFlyweight = searchItemGenderFlyweight;
                    }
                    else if (GenderFlyweight != searchItemGenderFlyweight)
                    {
                        break;
                    }
                }

            }
            // A package whose first gendered item does not match the player's gender disables both
            // cart and buy.
            if (GenderFlyweight != null &&
                !GenderFlyweight.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("CashShop_InvalidGender");
                BtnBuy.SetState(false, true);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }
            // The focused item's own gender is checked separately. It also covers items whose
            // gender is not inside the package list.
            if (!data.FocusItemFlyweight.Equip.Null &&
                data.FocusItemFlyweight.Equip.GenderRef != null &&
                !data.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("CashShop_InvalidGender");
                BtnBuy.SetState(false, true);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }
            //=======================================
            // 使用可能期間
            if (cristalShopFly.PeriodFlyweight != null)
            {
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(data.FocusItemFlyweight, cristalShopFly.PeriodFlyweight);
                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText, false);
            }

            //=======================================
            // カウント制限有りの場合
            if (cristalShopFly.UseCountLimit)
            {
                string limitText = string.Empty;
                // If the buyer is neither Account nor Character, limitText stays empty, but the
                // label is still shown.
                if (cristalShopFly.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    limitText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (cristalShopFly.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    limitText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }
                TextCountLimit.gameObject.SetActive(true);
                TextCountLimit.SetText(limitText, false);

                int currentValue = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out currentValue);

                // Once the current count has reached the limit, both buttons are disabled.
                // LateUpdate repeats this check while a countdown runs.
                if (cristalShopFly.CountLimit.Count <= currentValue)
                {
                    BtnCart.SetState(false, true);
                    BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    BtnBuy.SetState(false, true);
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            //=======================================
            // 期間制限有りの場合
            if (cristalShopFly.UseTimeLimit)
            {
                TextSellDesc.gameObject.SetActive(true);
                // Time left until the sale ends, measured against server time. A past end time
                // gives a negative span.
                TimeSpan timeSpan = cristalShopFly.TimeLimitEndTime - ServerTime.LocalTime();

                eventTimeLimit = true;
                // lastUpdateSec is set to 0 so that the first LateUpdate tick runs at once and
                // subtracts the whole realtime clock. Example: opened at realtime 100 s with 3600
                // s left, endSec is 3700; at the tick at 100.5 s, endSec drops to 3599.5.
                lastUpdateSec = 0f;
                endSec = Time.realtimeSinceStartup + (float)timeSpan.TotalSeconds;
            }
            else if (cristalShopFly.ShowDateTime) // 日時表示
            {
                string titleText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");

                // Dates are joined as year.month.day without zero padding. A start in month 3, day
                // 7 gives "year.3.7".
                int Year = cristalShopFly.SellStartTime.Year;
                int Month = cristalShopFly.SellStartTime.Month;
                int Day = cristalShopFly.SellStartTime.Day;
                string startDateText = Year + "." + Month + "." + Day;

                int endYear = cristalShopFly.SellEndTime.Year;
                int endMonth = cristalShopFly.SellEndTime.Month;
                int endDay = cristalShopFly.SellEndTime.Day;
                string endDateText = endYear + "." + endMonth + "." + endDay;

                string showDateText = titleText + startDateText + "~" + endDateText;

                TextSellDesc.gameObject.SetActive(true);
                TextSellDesc.SetText(showDateText, false);
            }

            return true;
        }

        /// <summary>
        /// Handles only PackageItemDetail. It shows one package item, chosen by
        /// MultipleItemFlyweight, with its own price and period, and hides the buy buttons.
        /// </summary>
        public override void MultipleOpen(InfoData infoData)
        {
            CristalShopInfo.OpenType type = (CristalShopInfo.OpenType)infoData.OpenType;

            switch (type)
            {
                case CristalShopInfo.OpenType.PackageItemDetail:
                break;

                default:
                return;
            }

            PopupCristalShopInfo data = infoData as PopupCristalShopInfo;
            Logic.NTable.NDynamic.CristalShop cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(data.CristalShopIndex);

            //=======================================
            // パッケージなので中身のデータが無い場合は
            // そもそもプログラムがおかしい。
            if (cristalShopFly.PackageItemList.Count == 0)
            {
                // An empty package leaves the panel as InitSetting left it.
                return;
            }

            //=======================================
            // パッケージ内容から対象の商品を検索。
            bool isFind = false;
            int Price = 0;
            Logic.NTable.NDynamic.CristalShop.PackageItemData searchData = null;
            // Matches by reference against MultipleItemFlyweight. If no item matches, the method
            // returns with the panel unchanged.
            foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData item in cristalShopFly.PackageItemList)
            {
                searchData = item;
                if (searchData.ItemFlyweight == data.MultipleItemFlyweight)
                {
                    isFind = true;

                    // ボーナスならコスト情報は表示しない。
                    if (!searchData.Bonus)
                    {
                        // A bonus item keeps Price at 0, so the cost label shows 0.
                        Price = searchData.Price;
                    }
                    break;
                }
            }
            if (!isFind)
            {
                return;
            }

            infoData.MultipleItemFlyweight = data.MultipleItemFlyweight;
            // The shared fields are filled for the chosen package item rather than the package
            // itself.
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.MultipleBasePopupSetting(BaseEquipSet, infoData);

            Cost.gameObject.SetActive(true);
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            Cost.SetText((long)Price, false);

            // Replaces the default close handler set in InitSetting with the one for the package
            // item list.
            BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();

            // 横に並ぶ
            BaseEquipSet.transform.localPosition = new Vector3(-504f, 0f, 0f);
            // Both the base panel and this set are moved 504 units left, placing this panel beside
            // the one already open.
            transform.localPosition = new Vector3(-504f, 0f, 0f);

            //=======================================
            // 使用可能期間
            if (searchData.PeriodFlyweight != null)
            {
                // The period comes from the package item's own data, not from the shop entry's
                // PeriodFlyweight.
                string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(searchData.ItemFlyweight, searchData.PeriodFlyweight);
                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(periodText, false);
            }
        }

        /// <summary>
        /// Hides only the base panel. The shop widgets on this set are left as they are.
        /// </summary>
        public override void MultipleClose()
        {
            BaseEquipSet.gameObject.SetActive(false);
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
            ; // 現状なにもしない。
        }


        /// <summary>
        /// Refreshes the sale countdown text about once a second while eventTimeLimit is set. It
        /// ends the countdown and disables the buttons when time runs out or the count limit is
        /// reached.
        /// </summary>
        void LateUpdate()
        {
            if (!eventTimeLimit)
            {
                return;
            }

            // Throttles updates to about one per second of real time, which does not pause with
            // time scale.
            if (Time.realtimeSinceStartup < lastUpdateSec + 1f) // 1秒ずつ
            {
                return;
            }

            // The actual elapsed time is subtracted rather than a fixed second, so a late frame
            // still keeps endSec accurate.
            float lastTime = Time.realtimeSinceStartup - lastUpdateSec;
            lastUpdateSec = Time.realtimeSinceStartup;

            endSec -= lastTime;

            //=======================================
            // カウント制限をチェック
            bool useCount = false;
            // Reaching the count limit forces endSec to 0. This sends the tick into the end branch
            // even with sale time left.
            if (cristalShopFly.UseCountLimit)
            {
                int currentValue = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out currentValue);

                if (cristalShopFly.CountLimit.Count <= currentValue)
                {
                    useCount = true;

                    // カウント制限処理の時は期間が残っていても強制で終了する。
                    endSec = 0;
                }
            }


            // 秒から細かく分ける
            int cahngeSec = (int)endSec;
            // The split uses 30-day months and 360-day years. Example: 93784 s gives 1 day, 2
            // hours and 3 minutes, with Month and Year both 0.
            int Sec = cahngeSec % 60;
            int Min = (cahngeSec / 60) % 60;
            int Hour = (cahngeSec / 3600) % 24;
            int Day = (cahngeSec / 86400) % 30;
            int Month = (cahngeSec / 2592000) % 12;
            int Year = (cahngeSec / 31104000);

            string result = string.Empty;

            if (0 < Year)
            {
                result = Year + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");
            }
            // Once a larger unit has been written, a zero unit is shown as "0". One year and zero
            // months prints the year, then "0" months, then days.
            if (0 < Month)
            {
                result += Month + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
            }
            else if (!string.IsNullOrEmpty(result))
            {
                result += "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
            }

            if (0 < Day)
            {
                result += Day + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
            }
            else if (!string.IsNullOrEmpty(result))
            {
                result += "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
            }

            if (0 < Hour)
            {
                result += Hour + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
            }
            else if (!string.IsNullOrEmpty(result))
            {
                result += "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
            }

            // Minutes are always appended when non-negative, so under an hour the text is just the
            // minutes, such as "0" plus the minute label.
            if (0 <= Min)
            {
                result += Min + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min");
            }

            string sellText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");

            // The localized description is put in front of the assembled time.
            result = sellText + result;

            // The end text replaces the countdown, and eventTimeLimit is cleared. No further ticks
            // run until Open arms the countdown again.
            if (endSec <= 0f)
            {
                result = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
                eventTimeLimit = false;

                //=======================================
                // 期間終了したのでボタン無効化
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
                BtnBuy.SetState(false, true);
                BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");

                //=======================================
                // カウント制限処理の時は強制終了している為、制限したボタンで上書きする
                if (useCount)
                {
                    // When the count limit caused the end, its key replaces the time-limit key
                    // just set.
                    BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            // The label is rewritten on every tick that passes the one-second throttle, including
            // the final tick that shows the end text.
            TextSellDesc.SetText(result, false);
        }
    }
}
