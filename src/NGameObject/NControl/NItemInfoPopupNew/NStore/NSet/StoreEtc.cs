namespace NGameObject.NControl.NItemInfoPopupNew.NStore.NSet
{
    using NGameObject.NControl.NItemInfoPopupNew.NCommon;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using System;
    using UIBase.NComponent;
    using UnityEngine;

    /// <summary>
    /// Store popup for a non-equipment item; it follows the same rules as the equipment-set popup
    /// but fills a BaseEtc layout.
    /// </summary>
    public class StoreEtc : ISet
    {
        public BaseEtc BaseEtc;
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
        /// Hides every optional label and the buy button and turns the countdown off, so nothing
        /// left from a previous item is shown before Open or MultipleOpen fills the popup.
        /// </summary>
        public override void InitSetting(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            CristalShopInfo info = infoData as CristalShopInfo;
            this.TextCountLimit.gameObject.SetActive(false);
            this.TextPeriod.gameObject.SetActive(false);
            this.TextSellDesc.gameObject.SetActive(false);
            this.Cost.gameObject.SetActive(false);
            this.BtnBuy.gameObject.SetActive(false);
            this.BaseEtc.Bind.gameObject.SetActive(false);
            // Cached so LateUpdate can re-check the purchase limit every tick without searching
            // the container again.
            this.cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            this.eventTimeLimit = false;
            this.lastUpdateSec = Time.realtimeSinceStartup;
            this.endSec = 0f;
            this.BaseEtc.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();
            this.Cost.SetText(string.Empty, false);
            this.BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore.BtnDirectBuy(info.CristalShopIndex);
            this.BtnBuy.SetReturnKey(string.Empty);
            // Pushing the close button lets the back key close this popup.
            StackBackButton.Push(this.BaseEtc.BtnClose);
        }

        /// <summary>
        /// Updates the countdown text no more than once per real second, and only while a timed
        /// offer is running.
        /// </summary>
        private void LateUpdate()
        {
            if (this.eventTimeLimit && (Time.realtimeSinceStartup >= (this.lastUpdateSec + 1f)))
            {
                // Uses the real elapsed time, which can exceed one second after a long frame, so
                // the remaining time stays accurate.
                float num = Time.realtimeSinceStartup - this.lastUpdateSec;
                this.lastUpdateSec = Time.realtimeSinceStartup;
                this.endSec -= num;
                bool flag = false;
                // If the purchase limit is reached while the popup is open, the countdown is
                // forced to zero so buying is blocked straight away.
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
                // Fixed unit lengths: 60 s minute, 3600 s hour, 86400 s day, 30-day month of
                // 2592000 s, 360-day year of 31104000 s.
                int num5 = (num3 / 60) % 60;
                // Example: 3725 s gives 1 hour and 2 minutes with no day, month or year part.
                int num6 = (num3 / 0xe10) % 0x18;
                int num7 = (num3 / 0x15180) % 30;
                int num8 = (num3 / 0x278d00) % 12;
                int num9 = num3 / 0x1da5c00;
                string str = string.Empty;
                if (0 < num9)
                {
                    str = str + num9 + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");
                }
                // After a larger unit has been written, zero smaller units appear as "0"; zero
                // units before it are skipped.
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
                // When time runs out the text becomes the end message, the timer is switched off
                // and the button disabled, so this runs once.
                if (0f >= this.endSec)
                {
                    str = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
                    this.eventTimeLimit = false;
                    this.BtnBuy.SetState(false, true);
                    this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
                    // The limit message overrides the time-limit message when the limit is what
                    // ended the offer.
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
            this.BaseEtc.gameObject.SetActive(false);
        }

        /// <summary>
        /// Handles only PackageItemDetail, showing one package item beside the main popup.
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
                    // Looks for the package entry matching the shown item; a bonus entry leaves
                    // the price at 0.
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
                    // Without a match the popup stays in its reset state.
                    if (flag)
                    {
                        infoData.MultipleItemFlyweight = info.MultipleItemFlyweight;
                        NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Etc.MultipleBasePopupSetting(this.BaseEtc, infoData);
                        this.Cost.gameObject.SetActive(true);
                        // The buy button stays hidden because purchase is done from the main
                        // popup.
                        this.BtnBuy.gameObject.SetActive(false);
                        this.Cost.SetText((long) num, false);
                        this.BaseEtc.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();
                        // The set and its base are shifted 504 units left to sit next to the main
                        // popup.
                        this.BaseEtc.transform.localPosition = new Vector3(-504f, 0f, 0f);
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
        /// Returns false when the open type is below DirectBuy or is PackageItemDetail or higher,
        /// leaving those cases to MultipleOpen.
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
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Etc.BasePopupSetting(this.BaseEtc, infoData);
            this.Cost.gameObject.SetActive(true);
            this.BtnBuy.gameObject.SetActive(true);
            string message = $"{shop.Price:n0}";
            if (shop.Price != shop.discountPrice)
            {
                // Discount is in tenths of a percent (155 shows as 15.5%); the tags colour and
                // strike through the original price.
                message = $"[888888][s]{shop.Price:n0}[/s] [FF0000]({((float) (shop.Discount / 10f)):n1}%) [FFFFFF]{shop.discountPrice:n0}";
            }
            int hottimeDCPrice = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(shop);
            // A time-limited price only replaces the text when it equals neither the base nor the
            // discounted price.
            if ((shop.Price != hottimeDCPrice) && (shop.discountPrice != hottimeDCPrice))
            {
                message = $"{hottimeDCPrice:n0}";
            }
            this.Cost.SetText(message, false);
            // Only DirectBuy enables the button; later checks may disable it again, and the last
            // one to apply sets the return key.
            if (openType == StoreInfo.OpenType.DirectBuy)
            {
                this.BtnBuy.SetState(true, true);
            }
            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight gender = null;
            // Keeps the first gender found among package items and ends the scan when a different
            // one appears.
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
            // The focused item's gender restriction can block buying independently of the package
            // items.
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
                // num receives the used count; when it reaches CountLimit.Count the button is
                // disabled.
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(shop.CountLimit, out num);
                if (shop.CountLimit.Count <= num)
                {
                    this.BtnBuy.SetState(false, true);
                    this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }
            // A timed offer uses the LateUpdate countdown; only without one is the fixed sale date
            // range shown.
            if (shop.UseTimeLimit)
            {
                this.TextSellDesc.gameObject.SetActive(true);
                // The remaining span is taken from the server clock's local time so the device
                // clock does not affect it.
                TimeSpan span = shop.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
                this.eventTimeLimit = true;
                // Zero makes the first countdown update happen on the very next LateUpdate.
                this.lastUpdateSec = 0f;
                this.endSec = Time.realtimeSinceStartup + ((float) span.TotalSeconds);
            }
            else if (shop.ShowDateTime)
            {
                string str4 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");
                int year = shop.SellStartTime.Year;
                int num7 = shop.SellStartTime.Month;
                int num8 = shop.SellStartTime.Day;
                // Written as year.month.day with no zero padding.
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
