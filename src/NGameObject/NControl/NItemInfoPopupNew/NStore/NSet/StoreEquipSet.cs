namespace NGameObject.NControl.NItemInfoPopupNew.NStore.NSet
{
    using NGameObject.NControl.NItemInfoPopupNew.NCommon;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using System;
    using UIBase.NComponent;
    using UnityEngine;

    /// <summary>
    /// Store popup for an equipment-set item: shows the price, buyer limit, item period and sale
    /// dates, and disables buying on a gender mismatch, a reached limit or an ended timed offer.
    /// </summary>
    public class StoreEquipSet : ISet
    {
        public BaseEquipSet BaseEquipSet;
        public CUIText TextCountLimit;
        public CUIText TextPeriod;
        public CUIText TextSellDesc;
        public CUIText Cost;
        public CUIButton BtnBuy;
        private Logic.NTable.NDynamic.CristalShop cristalShopFly;
        private bool eventTimeLimit;
        private float lastUpdateSec;
        private float endSec;

        /// <summary>
        /// Resets every optional label and the buy button to hidden, and the countdown to off, so
        /// nothing from a previously shown item carries over before Open or MultipleOpen turns
        /// parts back on.
        /// </summary>
        public override void InitSetting(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            CristalShopInfo info = infoData as CristalShopInfo;
            this.TextCountLimit.gameObject.SetActive(false);
            this.TextPeriod.gameObject.SetActive(false);
            this.TextSellDesc.gameObject.SetActive(false);
            this.Cost.gameObject.SetActive(false);
            this.BtnBuy.gameObject.SetActive(false);
            this.BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive(false);
            // Kept so LateUpdate can re-check the purchase limit each tick without looking the
            // shop entry up again.
            this.cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            this.eventTimeLimit = false;
            this.lastUpdateSec = Time.realtimeSinceStartup;
            this.endSec = 0f;
            this.BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();
            this.Cost.SetText(string.Empty, false);
            // The buy handler and an empty return key are set here; Open may later disable the
            // button and replace the key with a reason message.
            this.BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore.BtnDirectBuy(info.CristalShopIndex);
            this.BtnBuy.SetReturnKey(string.Empty);
            // Registers the close button with the back-button stack so the back key closes this
            // popup.
            StackBackButton.Push(this.BaseEquipSet.BtnClose);
        }

        /// <summary>
        /// Redraws the timed-offer countdown at most once per real second, and only while
        /// eventTimeLimit is set.
        /// </summary>
        private void LateUpdate()
        {
            if (this.eventTimeLimit && (Time.realtimeSinceStartup >= (this.lastUpdateSec + 1f)))
            {
                // Subtracts the real time actually elapsed, which may be more than one second
                // after a slow frame, so the countdown does not drift.
                float num = Time.realtimeSinceStartup - this.lastUpdateSec;
                this.lastUpdateSec = Time.realtimeSinceStartup;
                this.endSec -= num;
                bool flag = false;
                // A limit reached while the popup is open ends the countdown at once, so it shows
                // the end text and blocks buying.
                if (this.cristalShopFly.UseCountLimit)
                {
                    int num2 = 0;
                    NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(this.cristalShopFly.CountLimit, out num2);
                    if (this.cristalShopFly.CountLimit.Count <= num2)
                    {
                        flag = true;
                        this.endSec = 0f;
                    }
                }
                int num3 = (int) this.endSec;
                // Units use fixed lengths: 60 s per minute, 3600 s per hour, 86400 s per day, a
                // 30-day month (2592000 s) and a 360-day year (31104000 s).
                int num5 = (num3 / 60) % 60;
                // Example: 90061 s gives 1 day, 1 hour, 1 minute and 0 months or years.
                int num6 = (num3 / 0xe10) % 0x18;
                int num7 = (num3 / 0x15180) % 30;
                int num8 = (num3 / 0x278d00) % 12;
                int num9 = num3 / 0x1da5c00;
                string str = string.Empty;
                if (0 < num9)
                {
                    str = str + num9 + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");
                }
                // Once a larger unit has been written, a zero smaller unit is still written as "0"
                // so the sequence stays continuous; leading zero units are left out.
                if (0 >= num8)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
                    }
                }
                else
                {
                    str = str + num8 + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
                }
                if (0 >= num7)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
                    }
                }
                else
                {
                    str = str + num7 + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
                }
                if (0 >= num6)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "0" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
                    }
                }
                else
                {
                    str = str + num6 + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
                }
                if (0 <= num5)
                {
                    str = str + num5 + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min");
                }
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");
                str = message + str;
                // At or below zero the countdown text is replaced by the end message and the timer
                // stops, so this branch runs only once.
                if (0f >= this.endSec)
                {
                    str = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
                    this.eventTimeLimit = false;
                    this.BtnBuy.SetState(false, true);
                    this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
                    // When the limit caused the end, its message replaces the time-limit message
                    // as the reason for the disabled button.
                    if (flag)
                    {
                        this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    }
                }
                this.TextSellDesc.SetText(str, false);
            }
        }

        public override void MultipleClose()
        {
            this.BaseEquipSet.gameObject.SetActive(false);
        }

        /// <summary>
        /// Used only for the PackageItemDetail open type: it shows one item from the package next
        /// to the main popup.
        /// </summary>
        public override void MultipleOpen(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            if (((StoreInfo.OpenType) infoData.OpenType) == StoreInfo.OpenType.PackageItemDetail)
            {
                CristalShopInfo info = infoData as CristalShopInfo;
                Logic.NTable.NDynamic.CristalShop shop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
                if (shop.PackageItemList.Count != 0)
                {
                    bool flag = false;
                    int num = 0;
                    Logic.NTable.NDynamic.CristalShop.PackageItemData data = null;
                    // Finds the package entry for the item being shown; bonus entries keep a price
                    // of 0.
                    foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData data2 in shop.PackageItemList)
                    {
                        data = data2;
                        if (data.ItemFlyweight == info.MultipleItemFlyweight)
                        {
                            flag = true;
                            if (!data.Bonus)
                            {
                                num = data.Price;
                            }
                            break;
                        }
                    }
                    // If no entry matches, nothing is shown and the popup keeps its InitSetting
                    // state.
                    if (flag)
                    {
                        infoData.MultipleItemFlyweight = info.MultipleItemFlyweight;
                        NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.MultipleBasePopupSetting(this.BaseEquipSet, infoData);
                        this.Cost.gameObject.SetActive(true);
                        // Package detail shows only a price; buying happens from the main popup.
                        this.BtnBuy.gameObject.SetActive(false);
                        this.Cost.SetText((long) num, false);
                        this.BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();
                        // Both this set and its base are moved left by 504 units so the detail
                        // sits beside the main popup.
                        this.BaseEquipSet.transform.localPosition = new Vector3(-504f, 0f, 0f);
                        base.transform.localPosition = new Vector3(-504f, 0f, 0f);
                        if (data.PeriodFlyweight != null)
                        {
                            string text = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(data.ItemFlyweight, data.PeriodFlyweight);
                            this.TextPeriod.gameObject.SetActive(true);
                            this.TextPeriod.SetText(text, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for open types outside the DirectBuy..PackageItemDetail range
        /// (PackageItemDetail itself excluded); those are handled by MultipleOpen.
        /// </summary>
        public override bool Open(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            CristalShopInfo info = infoData as CristalShopInfo;
            StoreInfo.OpenType openType = (StoreInfo.OpenType) info.OpenType;
            if ((openType < StoreInfo.OpenType.DirectBuy) || (openType >= StoreInfo.OpenType.PackageItemDetail))
            {
                return false;
            }
            Logic.NTable.NDynamic.CristalShop shop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.BasePopupSetting(this.BaseEquipSet, infoData);
            this.Cost.gameObject.SetActive(true);
            this.BtnBuy.gameObject.SetActive(true);
            string message = $"{shop.Price:n0}";
            if (shop.Price != shop.discountPrice)
            {
                // Discount is stored in tenths of a percent: a value of 155 shows as 15.5%. The
                // bracket tags set colour and strike out the original price.
                message = $"[888888][s]{shop.Price:n0}[/s] [FF0000]({((float) (shop.Discount / 10f)):n1}%) [FFFFFF]{shop.discountPrice:n0}";
            }
            int hottimeDCPrice = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(shop);
            // A time-limited price replaces the whole text only when it differs from both the
            // normal and the discounted price.
            if ((shop.Price != hottimeDCPrice) && (shop.discountPrice != hottimeDCPrice))
            {
                message = $"{hottimeDCPrice:n0}";
            }
            this.Cost.SetText(message, false);
            // The button is only enabled for DirectBuy; the checks below can still disable it, and
            // the later ones overwrite the earlier return key.
            if (openType == StoreInfo.OpenType.DirectBuy)
            {
                this.BtnBuy.SetState(true, true);
            }
            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight gender = null;
            // Takes the gender of the first package item that has one and stops at the first item
            // with a different gender, so only the first gender found is checked.
            using (System.Collections.Generic.List<Logic.NTable.NDynamic.CristalShop.PackageItemData>.Enumerator enumerator = shop.PackageItemList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = enumerator.Current.ItemFlyweight;
                    if (!itemFlyweight.Equip.Null && (itemFlyweight.Equip.GenderRef != null))
                    {
                        Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderRef = itemFlyweight.Equip.GenderRef;
                        if (gender == null)
                        {
                            gender = genderRef;
                        }
                        else if (gender != genderRef)
                        {
                            break;
                        }
                    }
                }
            }
            if ((gender != null) && !gender.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                this.BtnBuy.SetState(false, true);
                this.BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }
            // The focused item's own gender restriction is checked on its own as well.
            if (!info.FocusItemFlyweight.Equip.Null && (info.FocusItemFlyweight.Equip.GenderRef != null) && !info.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                this.BtnBuy.SetState(false, true);
                this.BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }
            if (shop.PeriodFlyweight != null)
            {
                string str2 = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(info.FocusItemFlyweight, shop.PeriodFlyweight);
                this.TextPeriod.gameObject.SetActive(true);
                this.TextPeriod.SetText(str2, false);
            }
            if (shop.UseCountLimit)
            {
                string str3 = string.Empty;
                if (shop.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    str3 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (shop.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    str3 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }
                this.TextCountLimit.gameObject.SetActive(true);
                this.TextCountLimit.SetText(str3, false);
                int num = 0;
                // Reads the count already used into num; buying is blocked once the configured
                // Count is reached.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(shop.CountLimit, out num);
                if (shop.CountLimit.Count <= num)
                {
                    this.BtnBuy.SetState(false, true);
                    this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }
            // A timed offer starts the countdown in LateUpdate; otherwise a fixed start~end sale
            // date range may be shown instead, never both.
            if (shop.UseTimeLimit)
            {
                this.TextSellDesc.gameObject.SetActive(true);
                // Remaining time is measured against the server clock's local time, not the device
                // clock.
                TimeSpan span = shop.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
                this.eventTimeLimit = true;
                // With lastUpdateSec at 0 the first LateUpdate tick runs at once instead of
                // waiting a second.
                this.lastUpdateSec = 0f;
                this.endSec = Time.realtimeSinceStartup + ((float) span.TotalSeconds);
            }
            else if (shop.ShowDateTime)
            {
                string str4 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");
                int year = shop.SellStartTime.Year;
                int num7 = shop.SellStartTime.Month;
                int num8 = shop.SellStartTime.Day;
                // Dates are written as year.month.day without zero padding, for example 2.5 →
                // "2024.3.5" style strings.
                string str5 = year + "." + num7 + "." + num8;
                int num9 = shop.SellEndTime.Year;
                int num10 = shop.SellEndTime.Month;
                int num11 = shop.SellEndTime.Day;
                string str6 = num9 + "." + num10 + "." + num11;
                string str7 = str4 + str5 + "~" + str6;
                this.TextSellDesc.gameObject.SetActive(true);
                this.TextSellDesc.SetText(str7, false);
            }
            return true;
        }

        public override void ValuationEffectStart(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
        }
    }
}
