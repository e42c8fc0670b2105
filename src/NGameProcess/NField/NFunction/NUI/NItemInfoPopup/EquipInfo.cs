namespace NGameProcess.NField.NFunction.NUI.NItemInfoPopup
{
    using System.Collections.Generic;
    using System.Linq;
    using NGameObject.NControl.NItemInfoPopup;
    using UnityEngine;
    using EType = NGameObject.NControl.ItemInfoPopup.EType;
    using ItemInfo = NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo;
    using IData = NGameObject.NObject.NField.NControl.NItemInfoPopup.IData;
    using ValueData = NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData;
    using EDataType = NGameObject.NObject.NField.NControl.NItemInfoPopup.EDataType;
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
    using ShopItem = Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item;
    using Product = Logic.NTable.NFlyweight.NStore.ProductList.Flyweight;
    using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
    using BasePopup = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo;

    /// <summary>
    /// 팝업 장비 정보 (구형 팝업)
    /// Reads equipment into an ItemInfo and fills the old-format equip panels. Cash equipment uses
    /// the cash set and the rest the normal set, as the item's strategy names it. Every Show sets
    /// the panel type of its place first, because SetType hides both set roots, then shows the
    /// item's set, fills it and pushes its close button for the back key.
    /// </summary>
    public static class EquipInfo
    {
        public static ItemInfo ReadInfo(Logic.NFeature.Item item, int count)
        {
            return BasePopup.ReadInfo(item, count);
        }

        public static ItemInfo ReadDummyInfo(BinaryFlyweight flyweight)
        {
            return BasePopup.ReadDummyInfo(flyweight);
        }

        public static ItemInfo ReadDummyInfo(BinaryFlyweight flyweight, int upgradeLevel)
        {
            return BasePopup.ReadDummyInfo(flyweight, upgradeLevel);
        }

        public static void ShowBagItemInfo(ItemInfo info)
        {
            Show(info, IsSealed(info) ? EType.EquipSingleDestroyedItem : EType.EquipSingleItem);
        }

        public static void ShowSuitItemInfo(ItemInfo info)
        {
            Show(info, IsSealed(info) ? EType.EquipedDestroyedItem : EType.EquipedItem);
        }

        public static void ShowBagItemComparedInfo(ItemInfo info, ItemInfo comparedInfo)
        {
            Show(info, comparedInfo, IsSealed(info) ? EType.EquipCompareDestroyedItem : EType.EquipCompareItem);
        }

        public static void ShowStorageItemInfo(ItemInfo info)
        {
            Show(info, EType.EquipStorageItem);
        }

        public static void ShowStorageBagItemInfo(ItemInfo info)
        {
            Show(info, EType.EquipStorageBagItem);
        }

        public static void ShowAuctionSellItemInfo(ItemInfo info)
        {
            Show(info, EType.EquipAuctionSellItem);
        }

        /// <summary>
        /// The price is red when paying it would leave negative money, orange otherwise.
        /// </summary>
        public static void ShowAuctionBuyItemInfo(ItemInfo info, long price)
        {
            var popup = Show(info, EType.EquipAuctionBuyItem).SingleItemInfoPopup;
            popup.AuctionPrice.SetText(price);
            popup.AuctionPrice.SetColor(0 > Logic.Static.Entity.User.Bag.Money - price ? Color.red : new Color(0.9f, 0.5f, 0));
        }

        /// <summary>
        /// A table item shown as in the bag. The upgrade level is already read into info.
        /// </summary>
        public static void ShowDummyItemInfo(ItemInfo info, int upgradeLevel)
        {
            Show(info, EType.EquipSingleItem);
        }

        public static void ShowDummyGoldAppleItemInfo(ItemInfo info, int upgradeLevel)
        {
            Show(info, EType.GoldAppleSpecialItem);
        }

        /// <summary>
        /// The bag view with the megaphone's select and cancel buttons in place of the bag ones.
        /// </summary>
        public static void ShowMegaphoneItemInfo(ItemInfo info)
        {
            var set = Show(info, EType.EquipSingleItem);
            foreach (var button in new UIBase.NComponent.CUIButton[] { set.EquipButton, set.UnEquipButton, set.UpgradeButton, set.ValuationButton, set.ValuationRetryButton, set.DropButton })
            {
                button.gameObject.SetActive(false);
            }
            set.MegaphoneItemCancelButton.gameObject.SetActive(true);
            set.MegaphoneItemSelectButton.gameObject.SetActive(true);
        }

        public static void ShowItemShopBuyItemInfo(ItemInfo info, int price)
        {
            Show(info, EType.EquipItemShopBuySingItem).SingleItemInfoPopup.ItemShopPrice.SetText((long)price);
        }

        public static void ShowItemShopBuyItemInfo(ItemInfo info, ItemInfo comparedInfo, int price)
        {
            Show(info, comparedInfo, EType.EquipItemShopBuyDualItem).SingleItemInfoPopup.ItemShopPrice.SetText((long)price);
        }

        public static void ShowItemShopSellItemInfo(ItemInfo info, int price)
        {
            Show(info, EType.EquipItemShopSellSingItem).SingleItemInfoPopup.ItemShopPrice.SetText((long)price);
        }

        public static void ShowGoldLeafShopBuyItemInfo(ItemInfo info, int price)
        {
            GoldLeafPrice(Show(info, EType.EquipGoldLeafShopBuy), price);
        }

        public static void ShowGoldLeafShopBuyItemInfo(ItemInfo info, ItemInfo comparedInfo, int price)
        {
            GoldLeafPrice(Show(info, comparedInfo, EType.EquipGoldLeafShopBuySingItem), price);
        }

        public static void ShowEventCoinItemShopBuyItemInfo(ItemInfo info, ShopItem shopItemFlyweight)
        {
            EventCoinPrice(Show(info, EType.EquipItemEventCoinShopBuySingItem), Coins(shopItemFlyweight));
        }

        public static void ShowEventCoinItemShopBuyItemInfo(ItemInfo info, Product productListFlyweight)
        {
            EventCoinPrice(Show(info, EType.EquipItemEventCoinShopBuySingItem), Coins(productListFlyweight));
        }

        public static void ShowEventCoinItemShopBuyItemInfo(ItemInfo info, ItemInfo comparedInfo, ShopItem shopItemFlyweight)
        {
            EventCoinPrice(Show(info, comparedInfo, EType.EquipItemEventCoinShopBuyDualItem), Coins(shopItemFlyweight));
        }

        public static void ShowEventCoinItemShopBuyItemInfo(ItemInfo info, ItemInfo comparedInfo, Product productListFlyweight)
        {
            EventCoinPrice(Show(info, comparedInfo, EType.EquipItemEventCoinShopBuyDualItem), Coins(productListFlyweight));
        }

        public static void ShowEventCoinShopSellItemInfo(ItemInfo info, int price)
        {
            Show(info, EType.EquipEventCoinShopSellSingItem);
        }

        /// <summary>
        /// The remaining time comes from the shop entry, because an item being bought has none yet.
        /// </summary>
        public static void ShowMureungShopBuyItemInfo(ItemInfo info, int price, ShopItem shopItemFlyweight)
        {
            string period;
            MureungPrice(Show(info, EType.EquipMureungShopBuy), price, Common.GetExpireRemainDesc(shopItemFlyweight, out period), period);
        }

        public static void ShowMureungShopBuyItemInfo(ItemInfo info, int price, Product productListFlyweight)
        {
            string period;
            MureungPrice(Show(info, EType.EquipMureungShopBuy), price, Common.GetExpireRemainDesc(productListFlyweight, out period), period);
        }

        public static void ShowMureungShopBuyItemInfo(ItemInfo info, ItemInfo comparedInfo, int price, ShopItem shopItemFlyweight)
        {
            string period;
            MureungPrice(Show(info, comparedInfo, EType.EquipMureungShopBuySingleItem), price, Common.GetExpireRemainDesc(shopItemFlyweight, out period), period);
        }

        public static void ShowMureungShopBuyItemInfo(ItemInfo info, ItemInfo comparedInfo, int price, Product productListFlyweight)
        {
            string period;
            MureungPrice(Show(info, comparedInfo, EType.EquipMureungShopBuySingleItem), price, Common.GetExpireRemainDesc(productListFlyweight, out period), period);
        }

        public static void UpdateEventCoinShopCountLimit(ItemInfo info, ShopItem shopItemFlyweight)
        {
            string remain, total;
            Common.SetEventCountLimit(shopItemFlyweight, out remain, out total);
            CountLimit(info, remain, total);
        }

        public static void UpdateEventCoinShopCountLimit(ItemInfo info, Product productListFlyweight)
        {
            string remain, total;
            Common.SetEventCountLimit(productListFlyweight, out remain, out total);
            CountLimit(info, remain, total);
        }

        /// <summary>
        /// Rewrites only the potential rows of the single panel, after a valuation changed them.
        /// </summary>
        public static void RefreshPotentialInfo(ItemInfo info)
        {
            var popup = SetOf(info).SingleItemInfoPopup;
            // Each removal shifts the following rows up, so the same start index is removed again.
            for (int count = 0; count < popup.potentialCount; count++)
            {
                popup.StatList.Remove(popup.potentialStartIndex, true);
            }
            popup.potentialCount = 0;
            popup.potentialStartIndex = 0;
            SetPotentialInfo(info, popup);
        }

        private static bool IsSealed(ItemInfo info)
        {
            return null != info.Item && null != info.Item.Equip && info.Item.Equip.IsSealed;
        }

        /// <summary>
        /// The set of the item's kind, shown, with the other set hidden.
        /// </summary>
        private static EquipInfoPopupSet SetOf(ItemInfo info)
        {
            var control = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            var binary = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            var strategy = binary.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
            bool isCash = null != strategy
                && NGameObject.NControl.ItemInfoPopup.PopupType.CashEquipSet == strategy.GetPopupType(info.Flyweight);

            control.EquipInfoPopupSet.gameObject.SetActive(!isCash);
            control.CashEquipInfoPopupSet.gameObject.SetActive(isCash);
            return isCash ? control.CashEquipInfoPopupSet : control.EquipInfoPopupSet;
        }

        private static EquipInfoPopupSet Show(ItemInfo info, EType type)
        {
            NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.SetType(type);
            var set = SetOf(info);
            Fill(info, set.SingleItemInfoPopup);
            NGameObject.NControl.StackBackButton.Push(set.CloseButton);
            return set;
        }

        /// <summary>
        /// Both infos are compared with each other before either panel is filled, because the
        /// rows read the compared values.
        /// </summary>
        private static EquipInfoPopupSet Show(ItemInfo info, ItemInfo comparedInfo, EType type)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            field.ItemInfoPopup.Control.SetType(type);
            field.ItemInfoPopup.FocusComparedItem = comparedInfo.Item;
            info.NewCompare(comparedInfo);
            comparedInfo.NewCompare(info);

            var set = SetOf(info);
            Fill(info, set.SingleItemInfoPopup);
            Fill(comparedInfo, set.ComparedItemInfoPopup);
            NGameObject.NControl.StackBackButton.Push(set.CloseButton);
            return set;
        }

        /// <summary>
        /// Writes the base rows (name, icon, grade, level, class, parts), the remaining time, the
        /// bind rows, the option rows and the potential rows, in that order.
        /// </summary>
        private static void Fill(ItemInfo info, EquipInfoPopup popup)
        {
            var language = Language.Static.Instance;
            var itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            popup.StatList.RemoveAll();

            // A sealed item's name is written in the trace format.
            string itemName = language.GetMessage(itemFlyweight.Language);
            if (IsSealed(info))
            {
                itemName = string.Format(language.GetMessage("UIItemInfoPopup_Trace"), itemName);
            }
            popup.ItemName.SetText(itemName);
            popup.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
            if (null != popup.DestroyedIcon)
            {
                popup.DestroyedIcon.SetActive(IsSealed(info));
            }

            // 등급 정보
            popup.GradeFrame.Disable();
            Color nameColor = NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE;
            if (null != itemFlyweight.Equip.Grade)
            {
                nameColor = itemFlyweight.Equip.Grade.ColorRef.Flyweight.Color;
                popup.GradeFrame.Enable();
                popup.GradeFrame.SetSprite(itemFlyweight.Equip.Grade.IconName.Value);
                popup.Grade.SetText(language.GetMessage("ItemInfoPopup_Grade_Label"), language.GetMessage(itemFlyweight.Equip.Grade.Language.Value));
                popup.Grade.Content.SetColor(nameColor);
            }
            popup.ItemName.SetColor(nameColor);
            if (!info.Flyweight.Equip.Upgrade.Null && null != info.Item)
            {
                popup.UpgradeGrade.Enable(info.Item.Equip.Count, info.Flyweight.Equip.Upgrade.MaxLevel);
            }

            // 요구 레벨 : red only when above the player's level
            int itemLevel = info.Flyweight.Equip.Level;
            popup.RequiredLevel.SetText(language.GetMessage("ItemInfoPopup_RequiredLevel_Label"), itemLevel.ToString());
            if (itemLevel > Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value)
            {
                popup.RequiredLevel.Content.SetColor(UIBase.ReferenceCollection.FontColor.RED);
            }
            else
            {
                popup.RequiredLevel.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);
            }

            // 요구 계급 : the class or job names of the job set, in the permission colour
            var jobSet = info.Flyweight.Equip.JobSet;
            string className = language.GetMessage("ItemInfo_CommonClass");
            if (Logic.NTable.NFlyweight.NCharacter.JobSet.EType.Class == jobSet.Type)
            {
                className = language.GetMessage(ClientLogic.Table.NFlyweight.NCharacter.Class.Static.Instance.BinaryContainer.SearchIndex(jobSet.Index).ClassName);
            }
            else if (Logic.NTable.NFlyweight.NCharacter.JobSet.EType.Job == jobSet.Type)
            {
                var jobs = ClientLogic.Table.NFlyweight.NCharacter.Job.Static.Instance.Container;
                className = language.GetMessage(jobs.SearchIndex(jobSet.Index).JobName.Value);
                if (0 != jobSet.Index2)
                {
                    className += ", " + language.GetMessage(jobs.SearchIndex(jobSet.Index2).JobName.Value);
                }
            }
            popup.RequiredClass.SetText(language.GetMessage("ItemInfoPopup_RequiredClass_Label"), className);
            bool isPermitted = Logic.NTable.NFlyweight.NCharacter.JobSet.EType.All == jobSet.Type
                || jobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, info.Flyweight);
            popup.RequiredClass.Content.SetColor(isPermitted ? NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION : NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_NONE_PERMISSION);

            // 부위 정보 : the weapon type when there is one, else the parts name
            string partsName = (null != itemFlyweight.Equip.WeaponType)
                ? itemFlyweight.Equip.WeaponType.Language.Value
                : (info.Flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight).Language.Value;
            popup.PartsType.SetText(language.GetMessage("ItemInfoPopup_PartsType_Label"), language.GetMessage(partsName));

            // 잔여 기간
            string period;
            popup.ExpireRemainTime.Disable();
            if (null != info.Item && Common.GetExpireRemainDesc(info.Item, out period))
            {
                popup.ExpireRemainTime.Enable();
                popup.ExpireRemainTime.SetText(period);
            }

            // 귀속 정보
            string bindOption;
            if (null != popup.BindLabel && Common.WriteBindOption(info.Item, info.Flyweight, out bindOption))
            {
                popup.BindLabel.SetText(bindOption);
            }
            string bindTitle;
            int bindCount;
            if (Common.WriteDisposableBind(info.Item, info.Flyweight, out bindTitle, out bindCount))
            {
                AddRow(popup).SetContents(bindTitle, bindCount.ToString(), string.Empty, string.Empty);
            }

            // 옵션 정보 : the OptionLabel table decides which options show and their labels
            foreach (var flyweight in ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container)
            {
                var label = flyweight as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
                IData data;
                if (false == info.Search(label.Code.Value, out data))
                {
                    continue;
                }
                // A value that is zero on this item and on the compared one would be an empty row.
                var valueData = data as ValueData;
                if (EDataType.Value == data.Type && 0 == valueData.CombineValue && 0 == valueData.ComparedValue)
                {
                    continue;
                }
                Common.SetStatListItem(AddRow(popup), label.Label.Value, data, info.IsCompared, false);
            }
            popup.StatList.Sort();

            SetPotentialInfo(info, popup);
        }

        /// <summary>
        /// The potential rows come last, so that a refresh can remove them from their start index:
        /// a line, the title in the grade colour, then either the unvalued notice or one row per
        /// potential option.
        /// </summary>
        private static void SetPotentialInfo(ItemInfo info, EquipInfoPopup popup)
        {
            if (null == info.Item || null == info.Item.Equip || null == info.Flyweight.Equip.Potential.CodeRef)
            {
                return;
            }

            AddRow(popup).DrawLine();
            popup.potentialStartIndex = popup.StatList.Count - 1;
            popup.potentialCount = 1;

            var itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            Color gradeColor = (null != itemFlyweight.Equip.Grade) ? itemFlyweight.Equip.Grade.ColorRef.Flyweight.Color : (Color)NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE;
            var potentialType = (Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type)info.Item.Equip.GetPotentialGrade();
            AddRow(popup).SetContentsPotentialTitle(Language.Static.Instance.GetMessage("ItemInfo_PotentialOptionTitle"), gradeColor, potentialType);
            popup.potentialCount++;

            if (false == info.Item.Equip.GetValued())
            {
                AddRow(popup).SetContentsPotentialUnvalued(Language.Static.Instance.GetMessage("UIItemInfoPopup_Potential_Sealed"));
                popup.potentialCount++;
            }
            else
            {
                foreach (var pair in info.NewTree)
                {
                    var valueData = pair.Value as ValueData;
                    if (EDataType.Value != pair.Value.Type || 0 == valueData.PotentialValue)
                    {
                        continue;
                    }
                    Common.SetStatListItemPotential(AddRow(popup), valueData.OptionLabelFlyweight.Label.Value, valueData);
                    popup.potentialCount++;
                }
            }
            popup.StatList.Sort();
        }

        private static StatListItem AddRow(EquipInfoPopup popup)
        {
            return popup.StatList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0f, 30f)), false) as StatListItem;
        }

        /// <summary>
        /// Red when the gold leaf held is less than the price; digits are grouped.
        /// </summary>
        private static void GoldLeafPrice(EquipInfoPopupSet set, int price)
        {
            string format = (Logic.Static.Entity.User.Bag.GoldLeaf < price) ? "[FF0000]{0:n0}" : "{0:n0}";
            set.SingleItemInfoPopup.GoldLeafShopPrice.SetText(string.Format(format, price));
        }

        private static void MureungPrice(EquipInfoPopupSet set, int price, bool hasPeriod, string period)
        {
            set.SingleItemInfoPopup.MureungPrice.SetText(price);
            set.SingleItemInfoPopup.ExpireRemainTime.Disable();
            if (hasPeriod)
            {
                set.SingleItemInfoPopup.ExpireRemainTime.Enable();
                set.SingleItemInfoPopup.ExpireRemainTime.SetText(period);
            }
        }

        /// <summary>
        /// The price layout is picked by the number of coin kinds; icons and texts are matched to
        /// the coins by their child order. No layout fits zero coins or more coins than layouts.
        /// </summary>
        private static void EventCoinPrice(EquipInfoPopupSet set, List<KeyValuePair<string, int>> coins)
        {
            var priceSets = set.SingleItemInfoPopup.EventCoinShopPriceSet;
            if (0 == coins.Count || coins.Count > priceSets.Length)
            {
                return;
            }
            var priceSet = priceSets[coins.Count - 1];
            priceSet.SetActive(true);
            var icons = priceSet.GetComponentsInChildren<UIBase.NComponent.CUIItemIcon>();
            var texts = priceSet.GetComponentsInChildren<UIBase.NComponent.CUIText>();
            for (int i = 0; i < coins.Count; i++)
            {
                icons[i].SetSpriteCustomSize(coins[i].Key, 1.3f);
                texts[i].SetText(coins[i].Value.ToString());
            }
        }

        /// <summary>
        /// Each coin of the price as its icon name and count.
        /// </summary>
        private static List<KeyValuePair<string, int>> Coins(ShopItem shopItemFlyweight)
        {
            return shopItemFlyweight.CoinItems.Select(coin => new KeyValuePair<string, int>(
                (coin.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight).IconName, coin.Count.Value)).ToList();
        }

        private static List<KeyValuePair<string, int>> Coins(Product productListFlyweight)
        {
            return productListFlyweight.CoinItems.Select(coin => new KeyValuePair<string, int>(
                (coin.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight).IconName, coin.Count.Value)).ToList();
        }

        /// <summary>
        /// Two rows under the options: what is left of the limit and the limit itself. Nothing is
        /// added for an item without a limit.
        /// </summary>
        private static void CountLimit(ItemInfo info, string remain, string total)
        {
            if (string.IsNullOrEmpty(remain))
            {
                return;
            }
            var popup = SetOf(info).SingleItemInfoPopup;
            AddRow(popup).SetContents(remain, string.Empty, string.Empty, string.Empty, true);
            AddRow(popup).SetContents(total, string.Empty, string.Empty, string.Empty, true);
            popup.StatList.Sort();
        }
    }
}
