/*
 * Runs the crystal-shop purchase panel inside the item info popup, filling the base panel through
 * PetInfo. InitSetting hides every widget, caches the shop entry, resets the countdown fields and
 * attaches the close, cart and buy handlers. Open shows the price and disables the buttons for
 * direct-buy, gender or count-limit rules, then may arm a sale countdown that LateUpdate advances
 * once per second. MultipleOpen instead shows one package item beside the main panel with its own
 * price. Because LateUpdate reads the entry cached by InitSetting, InitSetting has to run before a
 * timed Open.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NTable.NDynamic;
using Logic.NTable.NFlyweight.NItem;
using Flyweight = Logic.NTable.NFlyweight.NStatic.Gender.Flyweight;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupCristalShopInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop;
using NGameProcess.NStatic.NFunction;
using Swift.Infra.Clock;
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopupNew.NCristalShop.NSet
{
    using CristalShop = Logic.NTable.NDynamic.CristalShop;
    /// <summary>
    /// Every public widget field is dereferenced in InitSetting without a null check, so all of
    /// them must be set before it is called.
    /// </summary>
    public class CristalShopPetSet : ISet
    {
        public BaseEquipSet BaseEquipSet;

        public CUIText TextCountLimit;
        public CUIText TextPeriod;
        public CUIText TextSellDesc;

        public CUIText Cost;
        public CUIButton BtnCart;
        public CUIButton BtnBuy;

        /// <summary>
        /// Cached by InitSetting for LateUpdate; Open and MultipleOpen look the entry up again into
        /// locals of the same name.
        /// </summary>
        private CristalShop cristalShopFly = null;

        /// <summary>
        /// The countdown runs only while this flag is true, and only Open sets it.
        /// </summary>
        private bool eventTimeLimit = false;
        /// <summary>
        /// This is the realtimeSinceStartup of the last countdown tick.
        /// </summary>
        private float lastUpdateSec = 0.0f;
        /// <summary>
        /// Open writes the absolute end time on the realtime clock here; the first tick subtracts a
        /// whole realtimeSinceStartup, turning it into seconds left.
        /// </summary>
        private float endSec = 0.0f;

        /// <summary>
        /// Clears the panel before Open or MultipleOpen fills it. The cast uses as, so data of
        /// another type gives null and reading CristalShopIndex throws.
        /// </summary>
        public override void InitSetting(InfoData infoData)
        {
            PopupCristalShopInfo cristalShopInfo = infoData as PopupCristalShopInfo;

            TextCountLimit.gameObject.SetActive(false);
            TextPeriod.gameObject.SetActive(false);
            TextSellDesc.gameObject.SetActive(false);
            Cost.gameObject.SetActive(false);
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            // No code in this class shows the bind label again.
            BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive(false);

            cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalShopInfo.CristalShopIndex);

            eventTimeLimit = false;
            // A tick from here would first wait one second; Open sets this to 0 whenever it starts
            // a timed sale.
            lastUpdateSec = Time.realtimeSinceStartup;
            endSec = 0.0f;

            // The default close handler; MultipleOpen swaps in the package-list close handler.
            BaseEquipSet.BtnClose.Handler = new Close();

            Cost.SetText(string.Empty);

            BtnCart.Handler = new BtnCart(cristalShopInfo.CristalShopIndex);
            // Empty return keys drop any reason left from an earlier opening; Open sets a key
            // again for every case it blocks.
            BtnCart.SetReturnKey(string.Empty);

            BtnBuy.Handler = new BtnBuy(cristalShopInfo.CristalShopIndex);
            BtnBuy.SetReturnKey(string.Empty);

            // Pushed on every InitSetting call.
            StackBackButton.Push(BaseEquipSet.BtnClose);
        }

        /// <summary>
        /// Handles only CartMove and DirectBuy and returns false for any other type without
        /// changing widgets. Each later failing check overwrites the button state and return key,
        /// so the last one wins: count limit, then focus-item gender, then package gender, then
        /// DirectBuy. A sale that ends in LateUpdate overrides all of these.
        /// </summary>
        public override bool Open(InfoData infoData)
        {
            PopupCristalShopInfo cristalShopInfo = infoData as PopupCristalShopInfo;

            CristalShopInfo.OpenType openType = (CristalShopInfo.OpenType)cristalShopInfo.OpenType;
            if (openType != CristalShopInfo.OpenType.CartMove   &&
                openType != CristalShopInfo.OpenType.DirectBuy)
            {
                return false;
            }

            // This local hides the cached field, so Open's checks all use this lookup.
            CristalShop cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalShopInfo.CristalShopIndex);

            PetInfo.BasePopupSetting(BaseEquipSet, infoData);

            Cost.gameObject.SetActive(true);
            BtnCart.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);

            // With n0, 12500 is written as 12,500 in an English culture: a whole number with group
            // separators.
            string textCost = string.Format("{0:n0}", cristalShopFly.Price);
            // Discount is counted in tenths of a percent, so 150 shows as (15.0%), placed between
            // the tagged original price and discountPrice.
            if (cristalShopFly.Discount != 0)
            {
                textCost = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}",
                    cristalShopFly.Price, cristalShopFly.Discount / 10.0f, cristalShopFly.discountPrice);
            }
            Cost.SetText(textCost);

            // CartMove enables both buttons. DirectBuy leaves only Buy enabled and gives Cart the
            // direct-buy-only return key.
            if (openType == CristalShopInfo.OpenType.CartMove)
            {
                BtnCart.SetState(true, true);
                BtnBuy.SetState(true, true);
            }
            else if (openType == CristalShopInfo.OpenType.DirectBuy)
            {
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("CristalShop_Onry_DirectBuy");
                BtnBuy.SetState(true, true);
            }

            // This keeps the first GenderRef met among the package's equipment items, and the loop
            // stops at the first item whose GenderRef differs. Items with a null Equip or no
            // GenderRef are skipped; if none has one, the value stays null and the gender block
            // below is skipped.
            Flyweight needGradeFly = null;

            foreach (var packageItem in cristalShopFly.PackageItemList)
            {
                Item.BinaryFlyweight item = packageItem.ItemFlyweight;
                if (item.Equip.Null == false && item.Equip.GenderRef != null)
                {
                    Flyweight itemGradeFly = item.Equip.GenderRef;

                    if (needGradeFly == null)
                    {
                        needGradeFly = itemGradeFly;
                    }
                    else if (needGradeFly != itemGradeFly)
                    {
                        break;
                    }
                }
            }

            if (needGradeFly != null && needGradeFly.Equals(Logic.Static.Entity.User.Property.Player.Gender) == false)
            {
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("CashShop_InvalidGender");

                BtnBuy.SetState(false, true);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }

            // The focused item's own gender rule is checked separately and can block the buttons
            // even when the package check passed.
            if (cristalShopInfo.FocusItemFlyweight.Equip.Null    == false &&
                cristalShopInfo.FocusItemFlyweight.Equip.GenderRef != null &&
                cristalShopInfo.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender) == false)
            {
                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("CashShop_InvalidGender");

                BtnBuy.SetState(false, true);
                BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }

            // The period text combines the focused item with the entry's period data.
            if (cristalShopFly.PeriodFlyweight != null)
            {
                string period = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(cristalShopInfo.FocusItemFlyweight, cristalShopFly.PeriodFlyweight);

                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(period);
            }

            if (cristalShopFly.UseCountLimit == true)
            {
                string countLimitDesc = string.Empty;

                // Any other buyer type shows the count-limit label with empty text.
                if (cristalShopFly.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    countLimitDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (cristalShopFly.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    countLimitDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }

                TextCountLimit.gameObject.SetActive(true);
                TextCountLimit.SetText(countLimitDesc);

                int buyCount = 0;
                // buyCount is the number of purchases already counted against the limit. With
                // Count 2 and buyCount 2, the purchase is blocked.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out buyCount);

                if (cristalShopFly.CountLimit.Count <= buyCount)
                {
                    BtnCart.SetState(false, true);
                    BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");

                    BtnBuy.SetState(false, true);
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }

            // When a timed sale is set, it is shown instead of the ShowDateTime range.
            if (cristalShopFly.UseTimeLimit == true)
            {
                TextSellDesc.gameObject.SetActive(true);

                // Server time is read only here. From then on, the countdown relies on the local
                // realtime clock.
                TimeSpan restTime = cristalShopFly.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();

                eventTimeLimit = true;
                // With lastUpdateSec at 0, the first tick is immediate and subtracts the full
                // realtimeSinceStartup. For example, opening at 50 s with 600 s left stores 650,
                // and a tick at 50.2 s leaves 599.8.
                lastUpdateSec = 0.0f;
                endSec = Time.realtimeSinceStartup + (float)restTime.TotalSeconds;
            }
            else if(cristalShopFly.ShowDateTime == true)
            {
                String strTimeDescription = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");
                // Year, month and day are joined with dots and no padding.
                var strStartTime = cristalShopFly.SellStartTime.Year + "." + cristalShopFly.SellStartTime.Month + "." + cristalShopFly.SellStartTime.Day;
                var strEndTime = cristalShopFly.SellEndTime.Year + "." + cristalShopFly.SellEndTime.Month + "." + cristalShopFly.SellEndTime.Day;
                String strTime = strTimeDescription + strStartTime + "~" + strEndTime;

                TextSellDesc.gameObject.SetActive(true);
                TextSellDesc.SetText(strTime);
            }
            

            return true;
        }

        /// <summary>
        /// Only the PackageItemDetail type is handled. It returns early for an empty package or
        /// when MultipleItemFlyweight matches no package item.
        /// </summary>
        public override void MultipleOpen(InfoData infoData)
        {
            CristalShopInfo.OpenType openType = (CristalShopInfo.OpenType)infoData.OpenType;
            if (CristalShopInfo.OpenType.PackageItemDetail != openType)
            {
                return;
            }

            PopupCristalShopInfo cristalShopInfo = infoData as PopupCristalShopInfo;

            CristalShop cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalShopInfo.CristalShopIndex);
            if (0 == cristalShopFly.PackageItemList.Count)
            {
                return;
            }

            bool isExistItem = false;
            int price = 0;

            CristalShop.PackageItemData findPackageitemData = null;

            // 검색
            foreach (var packageItem in cristalShopFly.PackageItemList)
            {
                // This is set before the match test, so after the break it holds the matching
                // entry; when nothing matches, the method returns before reading it.
                findPackageitemData = packageItem;

                if (packageItem.ItemFlyweight == cristalShopInfo.MultipleItemFlyweight)
                {
                    isExistItem = true;
                    // A bonus item leaves price at 0.
                    if (false == packageItem.Bonus)
                    {
                        price = packageItem.Price;
                    }
                    break;
                }
            }

            if (isExistItem == false)
            {
                return;
            }

            infoData.MultipleItemFlyweight = cristalShopInfo.MultipleItemFlyweight;

            PetInfo.MultipleBasePopupSetting(BaseEquipSet, infoData);

            Cost.gameObject.SetActive(true);
            // In the detail view, the cart and buy buttons are hidden and Cost shows the single
            // item's price.
            BtnCart.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);

            Cost.SetText((long)price);

            BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();

            // The base panel and this set both shift to x = -504 locally, and nothing in this
            // class resets that position.
            BaseEquipSet.transform.localPosition = new Vector3(-504.0f, 0.0f, 0.0f);
            this.transform.localPosition = new Vector3(-504.0f, 0.0f, 0.0f);

            if (findPackageitemData.PeriodFlyweight != null)
            {
                string period = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(findPackageitemData.ItemFlyweight, findPackageitemData.PeriodFlyweight);

                TextPeriod.gameObject.SetActive(true);
                TextPeriod.SetText(period);
            }
        }

        /// <summary>
        /// Hides only the base panel; this set's texts and position remain.
        /// </summary>
        public override void MultipleClose()
        {
            BaseEquipSet.gameObject.SetActive(false);
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        /// <summary>
        /// Does nothing unless a timed sale is armed, and then updates at most once per real
        /// second.
        /// </summary>
        void LateUpdate()
        {
            if (eventTimeLimit == false)
            {
                return;
            }

            if (Time.realtimeSinceStartup < lastUpdateSec + 1.0f)
            {
                return;
            }

            // The measured gap is subtracted, not a fixed second, so slow frames do not stretch
            // the countdown.
            float gabSec = Time.realtimeSinceStartup - lastUpdateSec;
            lastUpdateSec = Time.realtimeSinceStartup;
            endSec -= gabSec;

            bool isCountLimitEnd = false;
            // When the buy limit is reached, endSec is forced to 0 so the end branch runs on this
            // tick.
            if (cristalShopFly.UseCountLimit == true)
            {
                int buyCount = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(cristalShopFly.CountLimit, out buyCount);

                if (cristalShopFly.CountLimit.Count <= buyCount)
                {
                    isCountLimitEnd = true;
                    endSec = 0.0f;
                }
            }

            // The fraction is truncated. Months are taken as 30 days and years as 360 days; 3725
            // s, for example, gives hour 1 and min 2.
            int restSec = (int)(endSec);
            int second = restSec % 60;
            int min    = restSec / 60 % 60;
            int hour   = restSec / 3600 % 24;
            int day    = restSec / 86400 % 30;
            int month  = restSec / 2592000 % 12;
            int year   = restSec / 31104000;

            string restTime = string.Empty;

            // Leading empty units are skipped, but after a larger unit a zero month, day or hour
            // is written as 0; for example, 3 days and 5 minutes gives 3 Day 0 Hour 5 Min.
            if (0 < year)
            {
                restTime = year + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");
            }

            if (0 < month)
            {
                restTime += month + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
            }
            else if (string.IsNullOrEmpty(restTime) == false)
            {
                restTime += "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
            }

            if (0 < day)
            {
                restTime += day + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
            }
            else if (string.IsNullOrEmpty(restTime) == false)
            {
                restTime += "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
            }

            if (0 < hour)
            {
                restTime += hour + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
            }
            else if (string.IsNullOrEmpty(restTime) == false)
            {
                restTime += "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
            }

            // Minutes are always written, so under an hour only the minute count appears.
            if (0 <= min)
            {
                restTime += min + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min");
            }

            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");
            restTime = message + restTime;

            // Once time is up, the end text replaces the countdown, the timer stops, and both
            // buttons get the time-limit key. If the buy limit caused the end, the count-limit key
            // is written over it.
            if (endSec <= 0.0f)
            {
                restTime = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
                eventTimeLimit = false;

                BtnCart.SetState(false, true);
                BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");

                BtnBuy.SetState(false, true);
                BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");

                if (isCountLimitEnd == true)
                {
                    BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }
            TextSellDesc.SetText(restTime);
        }
    }
}
