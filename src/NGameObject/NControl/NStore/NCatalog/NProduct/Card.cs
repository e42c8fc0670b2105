/*
 * Drives one store product card: it shows the price, the sale badge and arrow, a remaining-time or
 * cannot-buy notice, and decides whether the item can still be bought. A card reads either a
 * product-list row (ProductListFly) or a crystal-shop row (CristalShopFly), together with
 * SellEndTime and the icon name given to SetCostIcon. LateUpdate then does the work at most once
 * per second of server time. It recomputes hot-time prices, redraws the cost text through SetCost
 * and SetCost_Basic, and clears IsBuy when the sale has ended, an event count is used up, or a
 * direct-buy item is already in the bag or worn.
 */
using NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType;
using NGameProcess.NStatic.NFunction;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NProduct
{
    public class Card : MonoBehaviour
    {
        public Store.StoreType StoreType { get; set; }
        public Catalog.CatalogType CatalogType { get; set; }
        /// <summary>
        /// Compared against server local time on each update. If it is left at its default
        /// (DateTime.MinValue), the card counts as past its sale end and is marked unbuyable on the
        /// first update.
        /// </summary>
        public System.DateTime SellEndTime { get; set; }
        /// <summary>
        /// Current selling price after any hot-time discount. checkHotTime_Product and
        /// checkHotTime_Crystal rewrite it on each update.
        /// </summary>
        public long SellCost { get; set; }

        public GameObject BlankObject;
        public GameObject ItemObject;
        public CUIButton BtnInfo;
        public CUISprite CardLabel;
        public CUISprite GenderIcon;
        public CUIItemIcon ItemIcon;
        public CUIText TextItemName;
        public CUIText TextItemLevel;
        public CUIText TextStackCount;
        public CUISprite CostIcon;
        public CUIText TextCost;
        public CUISprite SaleArrow;
        /// <summary>
        /// The day countdown appears only while fewer than this many whole days remain. With 100, a
        /// sale ending in 120 days shows no countdown at all.
        /// </summary>
        public int ShowLimitMaxDay = 100;
        /// <summary>
        /// Bound on whole hours for the hours-and-minutes countdown, which is only used when zero
        /// whole days remain.
        /// </summary>
        public int ShowLimitMaxHour = 24;
        public GameObject LimitObject;
        public CUIText TextLimit;
        public GameObject RateUpIcon;

        /// <summary>
        /// These two rows decide what the card does: SetCost checks CristalShopFly first, and every
        /// update step returns early when the row it needs is null.
        /// </summary>
        public Logic.NTable.NFlyweight.NStore.ProductList.Flyweight ProductListFly = null;
        public Logic.NTable.NDynamic.CristalShop CristalShopFly = null;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first LateUpdate always passes the one-second
        /// throttle.
        /// </summary>
        private System.DateTime lastUpdateTime = System.DateTime.MinValue;
        /// <summary>
        /// Remembered so that updateGoldAppleCost can put back the normal cost icon after it
        /// switches to the coupon icon.
        /// </summary>
        public string OrginCostIconName = string.Empty;
        /// <summary>
        /// Set to false by updateLimit, updateLimitProduct and haveItemCheck; nothing in this class
        /// sets it back to true.
        /// </summary>
        public bool IsBuy = true;

        /// <summary>
        /// Use this rather than setting CostIcon directly, so that the name is stored for the
        /// restore done in updateGoldAppleCost.
        /// </summary>
        public void SetCostIcon(string costItemName)
        {
            this.OrginCostIconName = costItemName;
            this.CostIcon.SetSprite(this.OrginCostIconName);
        }

        /// <summary>
        /// Crystal-shop cards always go to SetCost_Basic. Product cards need ProductListFly, and
        /// their buy type decides between a coin total and the basic layout.
        /// </summary>
        public void SetCost(long cost, long discountCost)
        {
            //--> 크리스탈 샵 상품일경우,
            if (null != this.CristalShopFly)
            {
                //--> 기본 코스트 출력.
                this.SetCost_Basic(cost, discountCost);
                return;
            }

            //--> 상품을 가지고 있는경우가 아니면, 그냥 리턴.
            if (null == this.ProductListFly)
                return;

            //--> 해당 판매 상품의 기능 파악.
            var strategy = this.ProductListFly.BuyType.Value as IStrategy;
            // The buy type comes from the strategy object stored in the product row.
            var buyType = strategy.GetBuyType();

            //--> 이벤트 코인 상품일경우, 코인의 개수를 합처서 출력.
            if (buyType == BuyType.EventCoin || buyType == BuyType.Goldapple_Piece)
            {
                // For coin-priced products the cost and discountCost arguments are ignored, and
                // the sum of the coin item counts is shown instead. For example, coins with counts
                // 3 and 5 display 8.
                int totalCoin = 0;
                foreach (var coin in this.ProductListFly.CoinItems)
                {
                    var value = coin.Count.Value;
                    totalCoin = totalCoin + value;
                }
                // Coin prices never show the sale arrow, even if an earlier call turned it on.
                this.SaleArrow.gameObject.SetActive(false);

                // The n0 format adds group separators with no decimals, so 12000 becomes 12,000
                // under an English culture. The bracketed prefix is an NGUI colour tag.
                string coinCost = string.Format("[493014]{0:n0}", totalCoin);
                this.TextCost.SetText(coinCost);
                return;
            }

            //--> 기본 코스트 출력.
            this.SetCost_Basic(cost, discountCost);
        }

        /// <summary>
        /// 기본 코스트값 설정.
        /// </summary>
        private void SetCost_Basic(long cost, long discountCost)
        {
            // The label is hidden first, so each path below turns it on only when it applies.
            this.CardLabel.gameObject.SetActive(false);

            //--> 할인 가격이 기본 가격과 일치할경우, 할인율 표시 x.
            if (cost == discountCost)
            {
                // With no discount, a crystal-shop item can still show its own label icon. An
                // empty LabelIcon leaves the label hidden.
                if(false == (null == this.CristalShopFly))
                {
                    if(false == this.CristalShopFly.LabelIcon.Equals(string.Empty))
                    {
                        this.CardLabel.gameObject.SetActive(true);
                        this.CardLabel.SetSpriteCustomSize(this.CristalShopFly.LabelIcon, 1);
                    }
                }

                this.SaleArrow.gameObject.SetActive(false);

                string sellCost = string.Format("[493014]{0:n0}", cost);
                this.TextCost.SetText(sellCost);
                return;
            }

            //--> 할인율 표시.
            this.CardLabel.gameObject.SetActive(true);
            // Any difference between cost and discountCost counts as a sale and shows the sale
            // badge.
            this.CardLabel.SetSpriteCustomSize("badge-sale", 1);
            this.SaleArrow.gameObject.SetActive(true);


            string saleCost = string.Empty;
            int width = 0;
            int height = 0;
            float posX = 0f;
            float posY = 0f;
            // From 100000 upward the two prices are stacked on two lines; below that they share
            // one line, separated by two spaces. For example, 120000 and 90000 go on two lines,
            // while 50000 and 40000 go on one.
            if (100000 <= cost)
            {
                saleCost = string.Format("[959595]{0:n0}\n[493014]{1:n0}", cost, discountCost);
                this.TextCost.SetText(saleCost);
                // Width and height are read right after SetText, so the arrow is placed against
                // the label's size for the new text.
                width = this.TextCost.Label.width;
                height = this.TextCost.Label.height;

                // The arrow moves left by the full label width and up by a quarter of the label
                // height. The quarter uses integer division, so height 50 gives 12. The arrow is
                // stretched to the full width.
                posX = -1 * width;
                posY = (height) / 4;
                this.SaleArrow.gameObject.transform.localPosition = new Vector3(posX, posY, this.SaleArrow.gameObject.transform.localPosition.z);
                this.SaleArrow.Sprite.width = width;
            }
            else
            {
                saleCost = string.Format("[959595]{0:n0}  [493014]{1:n0}", cost, discountCost);
                this.TextCost.SetText(saleCost);
                width = this.TextCost.Label.width;
                height = this.TextCost.Label.height;
                // On one line the arrow keeps its y, starts one label width to the left and spans
                // half the width with integer division, so width 181 gives 90.
                posX = -1 * width;
                this.SaleArrow.gameObject.transform.localPosition = new Vector3(posX, this.SaleArrow.gameObject.transform.localPosition.y, this.SaleArrow.gameObject.transform.localPosition.z);
                this.SaleArrow.Sprite.width = width / 2;
            }
        }

        /// <summary>
        /// Several of these steps call SetCost, and they run in this fixed order. For gold-apple
        /// crystal items, the cost written by updateGoldAppleCost, which runs last, is what stays
        /// on screen.
        /// </summary>
        private void LateUpdate()
        {
            var curTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // If the last run was at time t, every frame before t plus one second returns here
            // without doing anything.
            if (curTime < this.lastUpdateTime.AddSeconds(1))
                return;
            this.lastUpdateTime = curTime;

            this.checkHotTime_Product();
            this.checkHotTime_Crystal();

            this.updateLimit(curTime);
            this.updateLimitProduct();
            this.haveItemCheck();
            this.updateGoldAppleCost();
        }

        /// <summary>
        /// 핫타임 검사.
        /// </summary>
        private void checkHotTime_Product()
        {
            // Only the Metho and GoldLeaf buy types can get a hot-time discount, and each looks up
            // its own fixed key in the hot-time table. Every other buy type takes the undiscounted
            // path.
            if (null == this.ProductListFly)
                return;

            //--> 원본 가격 체크
            int orginCost = this.ProductListFly.Price.Value;

            Logic.HotTime.Stock orginHotTime = null;

            //--> 핫타임 검사 + 특별할인 조건 처리
            bool is_hottime = false;

            //--> 특별 할인 처리.
            var strategy = this.ProductListFly.BuyType.Value as IStrategy;
            var buyType = strategy.GetBuyType();

            if (buyType == BuyType.Metho)
            {
                is_hottime = Logic.Static.HotTime.ValueTree.TryGetValue(4017, out orginHotTime);
            }
            else if (buyType == BuyType.GoldLeaf)
            {
                is_hottime = Logic.Static.HotTime.ValueTree.TryGetValue(4018, out orginHotTime);
            }

            //--> 핫타임 체크.
            if (false == is_hottime)
            {
                // The price is redrawn only when it changed, so an unchanged price is not
                // reformatted every second.
                if(orginCost != this.SellCost)
                {
                    this.SellCost = orginCost;
                    this.SetCost(orginCost, orginCost);
                }
                return;
            }

            // While a hot time is found, the price is recomputed and redrawn on every update. The
            // original price is passed as cost, so SetCost_Basic shows the sale layout whenever
            // the two prices differ.
            var percentDC = new Swift.Infra.Basis.Percent(orginHotTime.value);
            this.SellCost = orginCost - (orginCost * percentDC);
            this.SetCost(orginCost, this.SellCost);
        }
        /// <summary>
        /// After the comparison, SellCost always equals the price returned by GetHottimeDCPrice.
        /// The card is redrawn on each update with the table Price as the original price.
        /// </summary>
        private void checkHotTime_Crystal()
        {
            if (null == this.CristalShopFly)
                return;

            //--> 크리스탈 샵 할인율 초기화 체크.
            this.SellCost = this.CristalShopFly.discountPrice;

            //--> 핫타임 검사.
            int resultDC = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(this.CristalShopFly);

            //--> 핫타임 적용된 현재 가격 체크.
            if (resultDC != this.SellCost)
            {
                //--> 판매 가격 기록.
                this.SellCost = resultDC;
            }
            this.SetCost(this.CristalShopFly.Price, this.SellCost);
        }
        
        /// <summary>
        /// 한정 판매 상품 여부 검사 및 표시.
        /// </summary>
        private void updateLimit(System.DateTime curTime)
        {
            // Shows a cannot-buy notice once SellEndTime has passed; otherwise it shows a
            // remaining-time countdown when the remaining time is short enough.
            string payment = string.Empty;

            if (this.SellEndTime < curTime)
            {
                // If the limit panel is already visible, this branch leaves it alone. The
                // cannot-buy message and IsBuy are written only when the panel was hidden.
                if (this.LimitObject.activeInHierarchy)
                    return;

                payment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Card_Can_Not_Buy");
                this.IsBuy = false;
                this.LimitObject.SetActive(true);
                this.TextLimit.SetText("[FF0000]" + payment);
                return;
            }

            // The remaining time is a TimeSpan, and Days, Hours and Minutes are its parts. For
            // example, 1 day 2 h 30 min gives 1, 2 and 30.
            var fixDate = this.SellEndTime - curTime;

            int day = fixDate.Days;
            int hour = fixDate.Hours;
            int minute = fixDate.Minutes;

            payment = string.Empty;
            string first = "[FFFFFF]";
            string last = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Limit_Time_Remain");

            // Under one whole day the text gives hours then minutes before the remaining-time
            // message. For example, 5 h 30 min left shows 5 and 30 with their unit messages.
            if (day == 0 && hour < this.ShowLimitMaxHour)
            {
                string day_check = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Limit_Time_Hour");
                string minute_check = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Limit_Time_Minute");
                payment = string.Format("{0}{1}{2} {3}{4} {5}", first, hour, day_check, minute, minute_check, last);

                this.LimitObject.SetActive(true);
                this.TextLimit.SetText(payment);
                return;
            }

            // From one day up to ShowLimitMaxDay minus one days, only the day count is shown, so 3
            // days 20 h shows 3. At ShowLimitMaxDay days or more, nothing here touches
            // LimitObject.
            if (day < this.ShowLimitMaxDay)
            {
                string hour_check = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Limit_Time_Day");
                payment = string.Format("{0}{1}{2} {3}", first, day, hour_check, last);
                this.LimitObject.SetActive(true);
                this.TextLimit.SetText(payment);
            }
        }
        /// <summary>
        /// Marks a product-list card unbuyable once its event purchase count is used up. Cards with
        /// no count limit are skipped.
        /// </summary>
        private void updateLimitProduct()
        {
            if (null == this.ProductListFly)
                return;

            if (this.ProductListFly.EventCountLimit.Null)
                return;

            int totalCount = this.ProductListFly.EventCountLimit.Count.Value;
            int useCount = EventCountLimit.GetCount(this.ProductListFly.EventCountLimit.Code.Flyweight);
            // Clamped at zero: a total of 3 with 3 or 5 used both give 0, and the card becomes
            // unbuyable.
            int remainCount = System.Math.Max(0, totalCount - useCount);
            if (0 < remainCount)
                return;

            string payment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Card_Can_Not_Buy");
            this.IsBuy = false;
            this.LimitObject.SetActive(true);
            this.TextLimit.SetText("[FF0000]" + payment);
        }
        /// <summary>
        /// Only direct-buy crystal-shop items are checked. If the same item is already in the bag
        /// with a nonzero count, or is worn in any suit slot, the card is marked unbuyable.
        /// </summary>
        private void haveItemCheck()
        {
            if (null == this.CristalShopFly)
                return;

            if (false == this.CristalShopFly.DirectBuy)
                return;

            var userBag = Logic.Static.Entity.User.Bag;
            var userWearItem = Logic.Static.Entity.User.Property.Suit;

            Logic.NFeature.NProperty.Bag.Sort honorItem = null;
            // A bag entry counts only when it is found, not null, and its ItemCount is above zero.
            bool isItemCheckBag = userBag.SortTree.TryGetValue(this.CristalShopFly.ItemFlyweight, out honorItem);
            if (null == honorItem)
                isItemCheckBag = false;
            if (isItemCheckBag)
            {
                if (0 == honorItem.ItemCount)
                    isItemCheckBag = false;
            }

            bool isItemCheckWear = false;
            // Worn items are matched by their item table Index; the loop stops at the first match.
            foreach (var slot in userWearItem.ViewList)
            {
                int curSlotItemIndex = slot.Item.Base.Flyweight.Index;
                int fixItemIndex = this.CristalShopFly.ItemFlyweight.Index;

                if (fixItemIndex == curSlotItemIndex)
                {
                    isItemCheckWear = true;
                    break;
                }
            }

            if (isItemCheckBag == false && isItemCheckWear == false)
                return;

            string payment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Store_Card_Can_Not_Buy");
            this.IsBuy = false;
            this.LimitObject.SetActive(true);
            this.TextLimit.SetText("[FF0000]" + payment);
        }

        /// <summary>
        /// For gold-apple crystal items, it switches between the normal price and a coupon price,
        /// depending on how many gold-apple coupons are in the bag.
        /// </summary>
        private void updateGoldAppleCost()
        {
            if (null == this.CristalShopFly)
                return;

            if (this.CristalShopFly.ItemFlyweight.GoldApple.Null)
                return;

            if (false == this.CristalShopFly.ItemFlyweight.GoldApple.IsGoldApple)
                return;

            int couponCount = 0;
            int GOLD_APPLE_COUPON_INDEX = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;
            // If the coupon item or its bag entry is not found, the coupon count stays 0 and the
            // normal price is shown.
            var couponFly = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(GOLD_APPLE_COUPON_INDEX);
            if (null != couponFly)
            {
                Logic.NFeature.NProperty.Bag.Sort coupon = null;
                if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(couponFly, out coupon))
                    couponCount = coupon.StackCount;
            }

            // For example, if 2 coupons are needed and the bag holds 1, the normal icon and the
            // hot-time price are used.
            bool isEnoughCouponCount = couponCount >= this.CristalShopFly.GoldAppleCouponCount;
            if (false == isEnoughCouponCount)
            {
                this.CostIcon.SetSprite(this.OrginCostIconName);

                var dcCost = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(this.CristalShopFly);
                this.SetCost(this.CristalShopFly.Price, dcCost);

                return;
            }

            this.CostIcon.SetSprite("icon_goldapple_cp_s");
            // Passing the coupon count as both arguments makes SetCost_Basic show it without the
            // sale badge or arrow.
            this.SetCost(this.CristalShopFly.GoldAppleCouponCount, this.CristalShopFly.GoldAppleCouponCount);
        }
    }
}
