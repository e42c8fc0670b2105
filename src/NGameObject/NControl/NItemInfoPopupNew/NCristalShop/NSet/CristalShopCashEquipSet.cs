/*
 * Fills the crystal shop panel for an equipment item: price with an optional discount, cart and
 * buy buttons, rental period, purchase-count limit, and either a sale countdown or a sale date
 * range. CristalShopInfo calls InitSetting to hide optional widgets, reset timer state and wire
 * button handlers, then calls Open to show what the shop entry needs. Within Open, later checks
 * can overwrite the button state and return key set by earlier ones. For a time-limited entry,
 * LateUpdate counts down about once a second and disables both buttons at zero. MultipleOpen shows
 * the detail of one item inside a package.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCristalShop.NSet
{
    using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
    using Logic.NTable.NDynamic;
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
    using NGameObject.NControl.NItemInfoPopup;
    using NGameObject.NControl.NItemInfoPopupNew.NCommon;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop;
    using NGameProcess.NStatic.NFunction;
    using Swift.Infra;
    using System;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class CristalShopCashEquipSet : ISet
    {
        public BaseEquipSet BaseEquipSet;
        public CUIText TextCountLimit;
        public CUIText TextPeriod;
        public CUIText TextSellDesc;
        public CUIText Cost;
        public CUIButton BtnCart;
        public CUIButton BtnBuy;
        /// <summary>
        /// Shop entry looked up in InitSetting; LateUpdate reads its count limit on each tick.
        /// </summary>
        private Logic.NTable.NDynamic.CristalShop cristalShopFly;
        /// <summary>
        /// True only while a time-limited sale is counting down; Open turns it on and LateUpdate
        /// turns it off at zero.
        /// </summary>
        private bool eventTimeLimit = false;
        /// <summary>
        /// realtimeSinceStartup of the last countdown tick.
        /// </summary>
        private float lastUpdateSec = 0f;
        /// <summary>
        /// Seconds left in the sale once the first tick has run; see Open for how it is seeded.
        /// </summary>
        private float endSec = 0f;

        private void LateUpdate()
        {
            if (this.eventTimeLimit)
            {
                // A tick runs once at least a second has passed and subtracts the real time
                // elapsed, so slow or skipped frames do not slow the countdown.
                if (Time.realtimeSinceStartup >= (this.lastUpdateSec + 1f))
                {
                    float num = Time.realtimeSinceStartup - this.lastUpdateSec;
                    this.lastUpdateSec = Time.realtimeSinceStartup;
                    this.endSec -= num;
                    bool flag = false;
                    // A count limit that has been reached ends the countdown at once by zeroing
                    // endSec. flag then makes the buttons show the count-limit message in place of
                    // the time-limit one.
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
                    // Splits the remaining whole seconds into minutes, hours, days, 30-day months
                    // and 360-day years. For 90061 seconds that is 1 day, 1 hour and 1 minute,
                    // giving the description text followed by 1 day, 1 hour and 1 minute with
                    // their labels; the text carries no seconds.
                    int num3 = (int) this.endSec;
                    int num17 = num3 % 60;
                    int num18 = (num3 / 60) % 60;
                    int num19 = (num3 / 0xe10) % 0x18;
                    int num20 = (num3 / 0x15180) % 30;
                    int num21 = (num3 / 0x278d00) % 12;
                    int num22 = num3 / 0x1da9c00;
                    string str = string.Empty;
                    // Leading zero units are skipped. Once a larger unit has been written, each
                    // smaller zero unit is written as 0 with its label, so 1 year and 2 days also
                    // writes 0 months and 0 hours. Minutes are always written.
                    if (0 < num22)
                    {
                        str = num22 + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Year");
                    }
                    if (0 < num21)
                    {
                        str = str + num21 + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
                    }
                    else if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Month");
                    }
                    if (0 < num20)
                    {
                        str = str + num20 + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
                    }
                    else if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Day");
                    }
                    if (0 < num19)
                    {
                        str = str + num19 + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
                    }
                    else if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "0" + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Hour");
                    }
                    if (0 <= num18)
                    {
                        str = str + num18 + Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Min");
                    }
                    string message = Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_Desc");
                    str = message + str;
                    // At zero or below, the text becomes the end message, the countdown stops and
                    // both buttons are disabled with a return key giving the reason.
                    if (this.endSec <= 0f)
                    {
                        str = Language.Static.Instance.GetMessage("ItemInfoPopup_TimeLimit_End");
                        this.eventTimeLimit = false;
                        this.BtnCart.SetState(false, true);
                        this.BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
                        this.BtnBuy.SetState(false, true);
                        this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_TimeLimit_End");
                        if (flag)
                        {
                            this.BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                            this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                        }
                    }
                    this.TextSellDesc.SetText(str, false);
                }
            }
        }

        /// <summary>
        /// Resets the panel before Open. It hides every optional widget and the bind label, looks
        /// up the shop entry again and clears the countdown. It gives the close, cart and buy
        /// buttons fresh handlers, with cart and buy bound to the shop index and cleared return
        /// keys, then pushes the close button onto StackBackButton.
        /// </summary>
        public override void InitSetting(InfoData infoData)
        {
            NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo info = infoData as NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
            this.TextCountLimit.gameObject.SetActive(false);
            this.TextPeriod.gameObject.SetActive(false);
            this.TextSellDesc.gameObject.SetActive(false);
            this.Cost.gameObject.SetActive(false);
            this.BtnCart.gameObject.SetActive(false);
            this.BtnBuy.gameObject.SetActive(false);
            this.BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive(false);
            this.cristalShopFly = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            this.eventTimeLimit = false;
            this.lastUpdateSec = Time.realtimeSinceStartup;
            this.endSec = 0f;
            this.BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();
            this.Cost.SetText(string.Empty, false);
            this.BtnCart.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnCart(info.CristalShopIndex);
            this.BtnCart.SetReturnKey(string.Empty);
            this.BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop.BtnBuy(info.CristalShopIndex);
            this.BtnBuy.SetReturnKey(string.Empty);
            StackBackButton.Push(this.BaseEquipSet.BtnClose);
        }

        /// <summary>
        /// Returns false for any mode other than CartMove or DirectBuy, such as PackageItemDetail,
        /// leaving the panel as InitSetting left it. Otherwise it fills the shared equipment panel
        /// and applies the price, button and limit rules in order.
        /// </summary>
        public override bool Open(InfoData infoData)
        {
            NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo info = infoData as NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
            NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType openType = (NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType) info.OpenType;
            if ((openType <= NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType.None) || (NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType.__Max__ <= openType))
            {
                return false;
            }
            Logic.NTable.NDynamic.CristalShop shop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.BasePopupSetting(this.BaseEquipSet, infoData);
            this.Cost.gameObject.SetActive(true);
            this.BtnCart.gameObject.SetActive(true);
            this.BtnBuy.gameObject.SetActive(true);
            // The price uses thousands separators. With a discount, the text shows the original
            // price struck out, then the discount in red, then the discounted price. Discount is
            // divided by ten for display, so 150 shows as 15.0%.
            string text1 = string.Format("{0:n0}", shop.Price);
            if (shop.Discount != 0)
            {
                text1 = string.Format("[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", shop.Price, (float) (((float) shop.Discount) / 10f), shop.discountPrice);
            }
            this.Cost.SetText(text1, false);
            // CartMove enables both buttons; DirectBuy disables the cart button with its own
            // message and leaves buy enabled.
            if (openType == NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType.CartMove)
            {
                this.BtnCart.SetState(true, true);
                this.BtnBuy.SetState(true, true);
            }
            else if (openType == NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType.DirectBuy)
            {
                this.BtnCart.SetState(false, true);
                this.BtnCart.SetReturnKey("CristalShop_Onry_DirectBuy");
                this.BtnBuy.SetState(true, true);
            }
            // Takes the gender of the first packaged equipment that has one. The loop stops at the
            // first item whose gender object differs, so right keeps that first gender. A package
            // with no gendered equipment leaves right null and skips the check below.
            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight right = null;
            foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData data in shop.PackageItemList)
            {
                BinaryFlyweight itemFlyweight = data.ItemFlyweight;
                if (!itemFlyweight.Equip.Null && (itemFlyweight.Equip.GenderRef != null))
                {
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderRef = itemFlyweight.Equip.GenderRef;
                    if (right == null)
                    {
                        right = genderRef;
                    }
                    else if (!object.ReferenceEquals(right, genderRef))
                    {
                        break;
                    }
                }
            }
            // The gender checks run after the open-mode step, so they overwrite DirectBuy's cart
            // message.
            if ((right != null) && !right.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                this.BtnCart.SetState(false, true);
                this.BtnCart.SetReturnKey("CashShop_InvalidGender");
                this.BtnBuy.SetState(false, true);
                this.BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }
            // The focused item's own gender is checked as well, separately from the package
            // contents.
            if ((!info.FocusItemFlyweight.Equip.Null && (info.FocusItemFlyweight.Equip.GenderRef != null)) && !info.FocusItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender))
            {
                this.BtnCart.SetState(false, true);
                this.BtnCart.SetReturnKey("CashShop_InvalidGender");
                this.BtnBuy.SetState(false, true);
                this.BtnBuy.SetReturnKey("CashShop_InvalidGender_Buy");
            }
            if (shop.PeriodFlyweight != null)
            {
                string text2 = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(info.FocusItemFlyweight, shop.PeriodFlyweight);
                this.TextPeriod.gameObject.SetActive(true);
                this.TextPeriod.SetText(text2, false);
            }
            // The count-limit check runs after the gender checks, so its return keys replace the
            // gender ones when both apply.
            if (shop.UseCountLimit)
            {
                string text3 = string.Empty;
                // The label says whether the limit counts per account or per character; any other
                // buyer kind leaves the label empty.
                if (shop.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account)
                {
                    text3 = Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Account_Buyer");
                }
                else if (shop.CountLimit.Buyer == Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character)
                {
                    text3 = Language.Static.Instance.GetMessage("ItemInfoPopup_CristalShop_Character_Buyer");
                }
                this.TextCountLimit.gameObject.SetActive(true);
                this.TextCountLimit.SetText(text3, false);
                int count = 0;
                NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(shop.CountLimit, out count);
                if (shop.CountLimit.Count <= count)
                {
                    this.BtnCart.SetState(false, true);
                    this.BtnCart.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                    this.BtnBuy.SetState(false, true);
                    this.BtnBuy.SetReturnKey("ItemINfoPopup_CristalShop_CountLimit_End");
                }
            }
            // endSec is seeded as now plus the seconds left by the server clock, and lastUpdateSec
            // is set to 0, so the first LateUpdate tick comes at once and subtracts now back out.
            // A sale ending 3600 seconds ahead, opened at realtime 200, gives endSec 3800, which
            // that tick brings to about 3600.
            if (shop.UseTimeLimit)
            {
                this.TextSellDesc.gameObject.SetActive(true);
                TimeSpan span = shop.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
                this.eventTimeLimit = true;
                this.lastUpdateSec = 0f;
                this.endSec = Time.realtimeSinceStartup + ((float) span.TotalSeconds);
            }
            else if (shop.ShowDateTime)
            {
                string message = Language.Static.Instance.GetMessage("ItemInfoPopup_ShowDateTime_Desc");
                int year = shop.SellStartTime.Year;
                int month = shop.SellStartTime.Month;
                int day = shop.SellStartTime.Day;
                string str4 = year + "." + month + "." + day;
                int a = shop.SellEndTime.Year;
                int num10 = shop.SellEndTime.Month;
                int num11 = shop.SellEndTime.Day;
                string str5 = a + "." + num10 + "." + num11;
                string text4 = message + str4 + "~" + str5;
                this.TextSellDesc.gameObject.SetActive(true);
                this.TextSellDesc.SetText(text4, false);
            }
            return true;
        }

        /// <summary>
        /// Hides only the equipment panel; CristalShopInfo hides this set's own object.
        /// </summary>
        public override void MultipleClose()
        {
            this.BaseEquipSet.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only the PackageItemDetail mode does anything. It finds the package entry whose item is
        /// the same flyweight object as MultipleItemFlyweight and fills the panel only when one
        /// matches.
        /// </summary>
        public override void MultipleOpen(InfoData infoData)
        {
            NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType openType = (NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType) infoData.OpenType;
            if (openType == NGameObject.NControl.NItemInfoPopupNew.NCristalShop.CristalShopInfo.OpenType.PackageItemDetail)
            {
                NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo info = infoData as NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
                Logic.NTable.NDynamic.CristalShop shop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(info.CristalShopIndex);
                if (shop.PackageItemList.Count != 0)
                {
                    bool flag = false;
                    // price stays 0 for a bonus entry, so a bonus item shows a cost of 0.
                    int price = 0;
                    Logic.NTable.NDynamic.CristalShop.PackageItemData data = null;
                    foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData data2 in shop.PackageItemList)
                    {
                        data = data2;
                        if (object.ReferenceEquals(data.ItemFlyweight, info.MultipleItemFlyweight))
                        {
                            flag = true;
                            if (!data.Bonus)
                            {
                                price = data.Price;
                            }
                            break;
                        }
                    }
                    if (flag)
                    {
                        infoData.MultipleItemFlyweight = info.MultipleItemFlyweight;
                        NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.MultipleBasePopupSetting(this.BaseEquipSet, infoData);
                        // The detail view shows the cost but hides both purchase buttons, and its
                        // close button gets the package-list close handler.
                        this.Cost.gameObject.SetActive(true);
                        this.BtnCart.gameObject.SetActive(false);
                        this.BtnBuy.gameObject.SetActive(false);
                        this.Cost.SetText((long) price, false);
                        this.BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();
                        this.BaseEquipSet.transform.localPosition = new Vector3(-504f, 0f, 0f);
                        base.transform.localPosition = new Vector3(-504f, 0f, 0f);
                        // The period text comes from the package entry's own period, not from the
                        // shop entry's.
                        if (data.PeriodFlyweight != null)
                        {
                            string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(data.ItemFlyweight, data.PeriodFlyweight);
                            this.TextPeriod.gameObject.SetActive(true);
                            this.TextPeriod.SetText(periodText, false);
                        }
                    }
                }
            }
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
        }
    }
}
