/*
 * Builds and refreshes a shop window's buy and sell pages from a shop-list table, and opens the
 * bag window next to it. NewOpen starts the shop UI load; its callback LoadCompleteShop starts the
 * bag load; LoadCompleteBag wires button handlers, copies the shop list into the ItemShop control,
 * labels the tabs and opens Buy_0. openShop and ReflashTab pick a builder from the table's
 * ShopType string: "Shop" fills one list from MethoItemTree in openBuyShop, "ItemShop" and
 * "Mureung" fill a per-tab list from ShopItemTree in ChangeBuyTab, and the Sell tab resets the
 * sell page. All state lives on the static Field singleton, so ShopListFlyweight must be set
 * before any tab builder runs.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NItemShop
{
    using System;
    using System.Collections.Generic;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NTable.NFlyweight.NCharacter;
    using Logic.NTable.NFlyweight.NStatic;
    using Swift.Infra;
    using UIBase.NComponent.NList;

    /// <summary>
    /// Stateless helper; every member is static and works through
    /// NGameObject.NObject.Static.Instance.Field.
    /// </summary>
    public class ItemShop
    {
        /// <summary>
        /// Rebuilds the buy list for the "Shop" type. One row per MethoItemTree entry, whichever
        /// buy tab is active, with prices, level limits and ability previews.
        /// </summary>
        private static void openBuyShop()
        {
            NGameObject.NControl.NTransactionSet.ItemShop field = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFlyweight = field.ShopListFlyweight;
            // The expiration index is read once and passed to every row's info handler.
            int rate = shopListFlyweight.Expiration.Index.Value;
            UIScrollView scrollView = field.PageBuy.BuyItemList.GetComponentInChildren<UIScrollView>();
            // Spring is disabled before RemoveAll, and ResetPosition and Sort run after the loop,
            // so the list is rebuilt from a settled scroll state.
            scrollView.DisableSpring();
            field.PageBuy.BuyItemList.RemoveAll();
            // Player level, compared below with each item's required level to pick the label
            // colour.
            int charLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopList = shopListFlyweight.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
            // The dictionary key becomes the row's slot index and is narrowed to ushort, so keys
            // must fit in 0 to 65535.
            foreach (KeyValuePair<int, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item> pair in shopList.MethoItemTree)
            {
                ushort slot = (ushort) pair.Key;
                Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item = pair.Value;
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight fly = item.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // Add returns the base list item; the cast assumes the list creates the shop's
                // Item control type.
                UIBase.NObject.NList.UIListItem itemBase = field.PageBuy.BuyItemList.Add(new ListItem(), false);
                NGameObject.NControl.NTransactionSet.NItemShop.Item ctrlItem = itemBase as NGameObject.NControl.NTransactionSet.NItemShop.Item;
                ctrlItem.Index = slot;
                ctrlItem.StackCount = item.StackCount.Value;
                string itemName = Language.Static.Instance.GetMessage(fly.Language);
                // Default price display: the regular currency icon on and the Mureung icon off.
                // The two buy-type branches below override this.
                ctrlItem.PriceIcon.gameObject.SetActive(true);
                ctrlItem.PriceIconMureung.gameObject.SetActive(false);
                // EventCoin rows hide both currency icons and the plain price. They show one coin
                // icon and amount per CoinItem instead, so CoinItems must not hold more entries
                // than CoinIcons and CoinPrices have slots.
                if (item.BuyType.Text.Equals("EventCoin"))
                {
                    ctrlItem.PriceIcon.gameObject.SetActive(false);
                    ctrlItem.PriceIconMureung.gameObject.SetActive(false);
                    ctrlItem.Price.Disable();
                    int count = 0;
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.CoinItem coinItem in item.CoinItems)
                    {
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight coinFly = coinItem.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        ctrlItem.CoinIcons[count].gameObject.SetActive(true);
                        // Coin icons are drawn at 1.3 scale for EventCoin rows, against 1.0 for
                        // Mureung rows below.
                        ctrlItem.CoinIcons[count].SetSpriteCustomSize(coinFly.IconName, 1.3f);
                        // The amount is cast to ulong before FormatMoneyType; a negative count
                        // would wrap to a very large number.
                        string itemPrice = Common.FormatMoneyType((ulong) coinItem.Count.Value);
                        ctrlItem.CoinPrices[count].gameObject.SetActive(true);
                        ctrlItem.CoinPrices[count].SetText(itemPrice, false);
                        count++;
                    }
                }
                // Mureung rows hide the regular icon, and the Mureung icon stays off from the
                // default above. The cost is shown only through the coin slots, filled the same
                // way as EventCoin.
                if (item.BuyType.Text.Equals("Mureung"))
                {
                    ctrlItem.PriceIcon.gameObject.SetActive(false);
                    ctrlItem.Price.Disable();
                    int count = 0;
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.CoinItem coinItem in item.CoinItems)
                    {
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight coinFly = coinItem.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        ctrlItem.CoinIcons[count].gameObject.SetActive(true);
                        ctrlItem.CoinIcons[count].SetSpriteCustomSize(coinFly.IconName, 1f);
                        string itemPrice = Common.FormatMoneyType((ulong) coinItem.Count.Value);
                        ctrlItem.CoinPrices[count].gameObject.SetActive(true);
                        ctrlItem.CoinPrices[count].SetText(itemPrice, false);
                        count++;
                    }
                }
                // Main item icon at scale 2; the first matching category below sets the grade and
                // level labels.
                ctrlItem.ItemIcon.SetSpriteCustomSize(fly.IconName, 2);
                // Categories are checked in order: equipment, then potion, warp, return. Only the
                // first that is not Null labels the row.
                if (!fly.Equip.Null)
                {
                    // A grade sprite is shown only when the equipment has a Grade entry; otherwise
                    // the grade widget is disabled.
                    if (fly.Equip.Grade != null)
                    {
                        ctrlItem.ItemGrade.Enable();
                        ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight f = fly.Equip.Grade;
                        ctrlItem.ItemGrade.SetSprite(f.IconName.Value, false);
                    }
                    else
                    {
                        ctrlItem.ItemGrade.Disable();
                    }
                    int level = fly.Equip.Level;
                    string message1 = Language.Static.Instance.GetMessage("ItemShop_EquipLevel");
                    string message2 = level.ToString();
                    // The colour tag prefixed to the text makes both labels red when the player is
                    // below the requirement and gold otherwise. For example, a level 30 player
                    // sees a level 35 item in red and a level 30 item in gold.
                    if (charLevel < level)
                    {
                        message1 = string.Format("[FF0000]{0}", message1);
                        message2 = string.Format("[FF0000]{0}", message2);
                    }
                    else
                    {
                        message1 = string.Format("[FFCC00]{0}", message1);
                        message2 = string.Format("[FFCC00]{0}", message2);
                    }
                    ctrlItem.LevelLavel.SetText(message1, false);
                    ctrlItem.Level.SetText(message2, false);
                }
                else if (!fly.Logic.Potion.Null)
                {
                    int level = fly.Logic.Potion.Level;
                    string message1 = Language.Static.Instance.GetMessage("ItemShop_UseLevel");
                    string message2 = level.ToString();
                    if (charLevel < level)
                    {
                        message1 = string.Format("[FF0000]{0}", message1);
                        message2 = string.Format("[FF0000]{0}", message2);
                    }
                    else
                    {
                        message1 = string.Format("[FFCC00]{0}", message1);
                        message2 = string.Format("[FFCC00]{0}", message2);
                    }
                    ctrlItem.LevelLavel.SetText(message1, false);
                    ctrlItem.Level.SetText(message2, false);
                }
                else if (!fly.Logic.Warp.Null)
                {
                    int level = fly.Logic.Warp.Level;
                    string message1 = Language.Static.Instance.GetMessage("ItemShop_UseLevel");
                    string message2 = level.ToString();
                    if (charLevel < level)
                    {
                        message1 = string.Format("[FF0000]{0}", message1);
                        message2 = string.Format("[FF0000]{0}", message2);
                    }
                    else
                    {
                        message1 = string.Format("[FFCC00]{0}", message1);
                        message2 = string.Format("[FFCC00]{0}", message2);
                    }
                    ctrlItem.LevelLavel.SetText(message1, false);
                    ctrlItem.Level.SetText(message2, false);
                }
                else if (!fly.Logic.Return.Null)
                {
                    int level = fly.Logic.Return.Level;
                    string message1 = Language.Static.Instance.GetMessage("ItemShop_UseLevel");
                    string message2 = level.ToString();
                    if (charLevel < level)
                    {
                        message1 = string.Format("[FF0000]{0}", message1);
                        message2 = string.Format("[FF0000]{0}", message2);
                    }
                    else
                    {
                        message1 = string.Format("[FFCC00]{0}", message1);
                        message2 = string.Format("[FFCC00]{0}", message2);
                    }
                    ctrlItem.LevelLavel.SetText(message1, false);
                    ctrlItem.Level.SetText(message2, false);
                }
                else
                {
                    ctrlItem.ItemGrade.Disable();
                    ctrlItem.LevelLavel.gameObject.SetActive(false);
                    ctrlItem.Level.gameObject.SetActive(false);
                }
                // Stack size is printed only above 1; single items show an empty string.
                if (1 < ctrlItem.StackCount)
                {
                    ctrlItem.ItemStackCount.SetText(ctrlItem.StackCount.ToString(), false);
                }
                else
                {
                    ctrlItem.ItemStackCount.SetText(string.Empty, false);
                }
                ctrlItem.SetName(itemName);
                // OriginMetho keeps the raw table price, and Price shows it formatted. For
                // EventCoin rows the Price label stays disabled even though its text is set.
                ctrlItem.OriginMetho = item.Price.Value;
                string methoString = Common.FormatMoneyType((ulong) item.Price.Value);
                ctrlItem.Price.SetText(methoString, false);
                // EventCoin rows get EventCoin-shop info handlers on two buttons and leave
                // Btn_Select without a new handler. Other rows get item-shop handlers on all three
                // buttons. Each button gets its own handler instance built from the same row
                // values.
                if (item.BuyType.Text.Equals("EventCoin"))
                {
                    ctrlItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetEventCoinShop.ItemInfo(item.ItemCode, item.Price.Value, rate, ctrlItem.Index, 0, ctrlItem.StackCount, item);
                    ctrlItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetEventCoinShop.ItemInfo(item.ItemCode, item.Price.Value, rate, ctrlItem.Index, 0, ctrlItem.StackCount, item);
                }
                else
                {
                    ctrlItem.Btn_Select.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo(item.ItemCode, item.Price.Value, rate, ctrlItem.Index, 0, ctrlItem.StackCount, item);
                    ctrlItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo(item.ItemCode, item.Price.Value, rate, ctrlItem.Index, 0, ctrlItem.StackCount, item);
                    ctrlItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo(item.ItemCode, item.Price.Value, rate, ctrlItem.Index, 0, ctrlItem.StackCount, item);
                }
                string buyMessage = Language.Static.Instance.GetMessage("UI_ItemShop_Item_BtnInfoBuy");
                ctrlItem.BtnText.SetText(buyMessage, false);
                // The new object is replaced by the out parameter. It supplies the ordered ability
                // list for the preview below.
                CompareAbility.AbilityObject abilityObject = new CompareAbility.AbilityObject();
                CompareAbility.SetAbilityCompareInfo(out abilityObject, item.ItemCode, null);
                // Ability previews appear only for equipment the player's job set includes and
                // whose gender is null (any) or equal to the player's gender.
                if (!item.ItemCode.Equip.Null)
                {
                    Class.BinaryFlyweight charClass = Logic.Static.Entity.User.Property.Player.Job.Class;
                    bool inclClass = item.ItemCode.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, item.ItemCode);
                    Gender.Flyweight iGender = item.ItemCode.Equip.GenderRef;
                    Gender.Flyweight cGender = Logic.Static.Entity.User.Property.Player.Gender;
                    bool inclGender = (iGender == null || iGender.Equals(cGender));
                    if (inclClass && inclGender)
                    {
                        int index = 0;
                        foreach (CompareAbility.AbilityObject.AblilityData data in abilityObject.AbilityList)
                        {
                            // The first ability shows in the single slot. From the second on, the
                            // single slot is hidden and the double group shown. Every ability,
                            // including the first, is also written to the double lists at its
                            // index. With two abilities both double slots are filled and the
                            // single slot ends hidden.
                            if (index == 0)
                            {
                                ctrlItem.AbilitySingle.Enable();
                                ctrlItem.AbilitySingleIcon.SetSprite(data.iconName, true);
                                ctrlItem.AbilitySingle.SetColor(data.fontColor);
                                ctrlItem.AbilitySingle.SetText(data.Value, false);
                            }
                            else
                            {
                                ctrlItem.AbilitySingle.Disable();
                                ctrlItem.AbilityDouble.gameObject.SetActive(true);
                            }
                            ctrlItem.AbilityDoubleIconList[index].SetSprite(data.iconName, true);
                            ctrlItem.AbilityDoubleTextList[index].SetColor(data.fontColor);
                            ctrlItem.AbilityDoubleTextList[index].SetText(data.Value, false);
                            index++;
                        }
                    }
                }
            }
            // Position reset and sort run once, after all rows are added.
            field.PageBuy.BuyItemList.ResetPosition();
            field.PageBuy.BuyItemList.Sort();
        }

        /// <summary>
        /// Rebuilds the buy list for "ItemShop" and "Mureung" shops from the ShopItemTree entry
        /// keyed by the tab's enum value.
        /// </summary>
        public static void ChangeBuyTab(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
        {
            // This reads the control through Field.Shop.Control.ItemShop, where the other methods
            // use Field.Shop.ItemShop.
            NGameObject.NControl.NTransactionSet.ItemShop field = NGameObject.NObject.Static.Instance.Field.Shop.Control.ItemShop;
            int tabIndex = (int)eTab;
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopList = field.ShopListFlyweight.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItemData sellData=null;
            // With no entry for this tab the method returns before the list is cleared, so the
            // current rows stay on screen.
            bool get = shopList.ShopItemTree.TryGetValue(tabIndex, out sellData);
            if(!get)
            {
                return;
            }

            UIScrollView scrollView = field.PageBuy.BuyItemList.GetComponentInChildren<UIScrollView>();
            scrollView.DisableSpring();
            field.PageBuy.BuyItemList.RemoveAll();

            int charLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // Rows follow SellItemList order before the final Sort; each row's index comes from
            // the sell item, not from a dictionary key.
            foreach (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItem item in sellData.SellItemList)
            {
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight fly = item.itemData.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                UIBase.NObject.NList.UIListItem itemBase = field.PageBuy.BuyItemList.Add(new ListItem(), false);
                NGameObject.NControl.NTransactionSet.NItemShop.Item ctrlItem = itemBase as NGameObject.NControl.NTransactionSet.NItemShop.Item;
                // Index is narrowed to ushort, so values above 65535 wrap.
                ctrlItem.Index = (ushort)item.Index;
                ctrlItem.StackCount = item.itemData.StackCount.Value;
                string itemName = Language.Static.Instance.GetMessage(fly.Language);
                ctrlItem.SetName(itemName);
                ctrlItem.ItemIcon.SetSpriteCustomSize(fly.IconName, 2);

                // Both currency icons are cleared first, then the Mureung icon is shown for
                // Mureung shops and the regular icon for every other type.
                ctrlItem.PriceIcon.gameObject.SetActive(false);
                ctrlItem.PriceIconMureung.gameObject.SetActive(false);
                if(shopList.ShopType.Value.Equals("Mureung"))
                {
                    ctrlItem.PriceIconMureung.gameObject.SetActive(true);
                }
                else
                {
                    ctrlItem.PriceIcon.gameObject.SetActive(true);
                }


                // Category checks only record whether to show a level, which caption key to use
                // and the required level. Widgets are reset to hidden first, so rows with no
                // category stay bare.
                bool bShow=false;
                string message=string.Empty;
                int useLevel=0;
                ctrlItem.ItemGrade.Disable();
                ctrlItem.LevelLavel.gameObject.SetActive(false);
                ctrlItem.Level.gameObject.SetActive(false);
                // Same category order as openBuyShop: equipment, potion, warp, return; only
                // equipment can show a grade sprite.
                if (!fly.Equip.Null)
                {
                    if (fly.Equip.Grade != null)
                    {
                        ctrlItem.ItemGrade.Enable();
                        ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight f = fly.Equip.Grade;
                        ctrlItem.ItemGrade.SetSprite(f.IconName.Value, false);
                    }
                    bShow = true;
                    message = "ItemShop_EquipLevel";
                    useLevel = fly.Equip.Level;
                }
                else if (!fly.Logic.Potion.Null)
                {
                    bShow = true;
                    message= "ItemShop_UseLevel";
                    useLevel = fly.Logic.Potion.Level;
                }
                else if (!fly.Logic.Warp.Null)
                {
                    bShow = true;
                    message = "ItemShop_UseLevel";
                    useLevel = fly.Logic.Warp.Level;
                }
                else if (!fly.Logic.Return.Null)
                {
                    bShow = true;
                    message = "ItemShop_UseLevel";
                    useLevel = fly.Logic.Return.Level;
                }

                    
                // Shared label step for every category; it uses the same red and gold rule against
                // the player's level as openBuyShop.
                if( bShow == true)
                {
                    ctrlItem.LevelLavel.gameObject.SetActive(true);
                    ctrlItem.Level.gameObject.SetActive(true);

                    string message1 = Language.Static.Instance.GetMessage(message);
                    string message2 = useLevel.ToString();
                    if (charLevel < useLevel)
                    {
                        message1 = string.Format("[FF0000]{0}", message1);
                        message2 = string.Format("[FF0000]{0}", message2);
                    }
                    else
                    {
                        message1 = string.Format("[FFCC00]{0}", message1);
                        message2 = string.Format("[FFCC00]{0}", message2);
                    }
                    ctrlItem.LevelLavel.SetText(message1, false);
                    ctrlItem.Level.SetText(message2, false);
                } 
                                                       
                // Stack text is cleared, then set only for stacks above 1.
                ctrlItem.ItemStackCount.SetText(string.Empty, false);
                if (1 < ctrlItem.StackCount)
                {
                    ctrlItem.ItemStackCount.SetText(ctrlItem.StackCount.ToString(), false);
                }
                ctrlItem.OriginMetho = item.itemData.Price.Value;
                string methoString = Common.FormatMoneyType((ulong)item.itemData.Price.Value);
                ctrlItem.Price.SetText(methoString, false);
                // Info handlers read the expiration from the table directly and pass the sell
                // item's own item data. Only two buttons get handlers here; Btn_Select is not
                // assigned.
                ctrlItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo(item.itemData.ItemCode, item.itemData.Price.Value, shopList.Expiration.Index.Value, ctrlItem.Index, 0, ctrlItem.StackCount, item.itemData);
                ctrlItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo(item.itemData.ItemCode, item.itemData.Price.Value, shopList.Expiration.Index.Value, ctrlItem.Index, 0, ctrlItem.StackCount, item.itemData);
                string buyMessage = Language.Static.Instance.GetMessage("UI_ItemShop_Item_BtnInfoBuy");
                ctrlItem.BtnText.SetText(buyMessage, false);
                CompareAbility.AbilityObject abilityObject = new CompareAbility.AbilityObject();
                CompareAbility.SetAbilityCompareInfo(out abilityObject, item.itemData.ItemCode, null);
                // Same job and gender check and single or double ability layout as openBuyShop.
                if (!item.itemData.ItemCode.Equip.Null)
                {
                    Class.BinaryFlyweight charClass = Logic.Static.Entity.User.Property.Player.Job.Class;
                    bool inclClass = item.itemData.ItemCode.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, item.itemData.ItemCode);
                    Gender.Flyweight iGender = item.itemData.ItemCode.Equip.GenderRef;
                    Gender.Flyweight cGender = Logic.Static.Entity.User.Property.Player.Gender;
                    bool inclGender = (iGender == null || iGender.Equals(cGender));
                    if (inclClass && inclGender)
                    {
                        int index = 0;
                        foreach (CompareAbility.AbilityObject.AblilityData data in abilityObject.AbilityList)
                        {
                            if (index == 0)
                            {
                                ctrlItem.AbilitySingle.Enable();
                                ctrlItem.AbilitySingleIcon.SetSprite(data.iconName, true);
                                ctrlItem.AbilitySingle.SetColor(data.fontColor);
                                ctrlItem.AbilitySingle.SetText(data.Value, false);
                            }
                            else
                            {
                                ctrlItem.AbilitySingle.Disable();
                                ctrlItem.AbilityDouble.gameObject.SetActive(true);
                            }
                            ctrlItem.AbilityDoubleIconList[index].SetSprite(data.iconName, true);
                            ctrlItem.AbilityDoubleTextList[index].SetColor(data.fontColor);
                            ctrlItem.AbilityDoubleTextList[index].SetText(data.Value, false);
                            index++;
                        }
                    }
                }                
            }
            // Position reset and sort run once, after all rows are added.
            field.PageBuy.BuyItemList.ResetPosition();
            field.PageBuy.BuyItemList.Sort();
        }

        /// <summary>
        /// Resets the sell page to empty: no rows, price "0", a counter of 0 over SelectListCount,
        /// and SellMetho zero.
        /// </summary>
        private static void openSellShop()
        {
            NGameObject.NControl.NTransactionSet.ItemShop field = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            UIScrollView scrollView = field.PageSell.SellItemList.GetComponentInChildren<UIScrollView>();
            scrollView.DisableSpring();
            int sellCount = field.PageSell.SelectList.ItemList.List.Count;
            // The blank message is only turned on here, when the selection list is empty; it is
            // never turned off in this method.
            if (sellCount == 0)
            {
                field.PageSell.BlankMessage.SetActive(true);
            }
            field.PageSell.SellItemList.RemoveAll();
            field.PageSell.Price.SetText("0", false);
            // The counter shows zero selected over the capacity in SelectListCount, for example
            // "0/10".
            field.PageSell.Counting.SetText("0/" + field.PageSell.SelectListCount.ToString(), false);
            field.PageSell.SellMetho = 0;
        }

        /// <summary>
        /// Switches the visible tab, then rebuilds its page. Buy tabs dispatch on ShopType; unknown
        /// types only switch the tab.
        /// </summary>
        private static void openShop(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
        {
            NGameObject.NControl.NTransactionSet.ItemShop field = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            // SetTab runs before the rebuild. ReflashTab later reads the current tab from the
            // control's eTab.
            field.SetTab(eTab);
            if ((eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0) || (eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_1) || (eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_2))
            {
                ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopList = field.ShopListFlyweight.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
                // A "Shop" table has a single list, so every buy tab calls openBuyShop. The other
                // two types get per-tab content.
                if(shopList.ShopType.Value.Equals("Shop"))
                {
                    openBuyShop();
                }
                else if(shopList.ShopType.Value.Equals("ItemShop"))
                {
                    ChangeBuyTab(eTab);
                }
                else if( shopList.ShopType.Value.Equals("Mureung"))
                {
                    ChangeBuyTab(eTab);
                }

            }
            else if (eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell)
            {
                openSellShop();
            }
        }

        /// <summary>
        /// Load callback for the shop UI. It checks that the loaded object is the one stored on
        /// Field, then loads the bag, whose callback continues setup.
        /// </summary>
        public static void LoadCompleteShop(NGameObject.NObject.NField.NControl.Shop objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // This holds only if the loader calls back after Load has returned into field.Shop.
            // LoadCompleteBag's read of shopListFly also needs NewOpen to have stored it by then.
            Trace.Assert(objectControl == field.Shop);
            field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }

        /// <summary>
        /// Finishes opening once the bag is loaded: the bag is parented to the shop, handlers are
        /// wired and the first buy tab is shown.
        /// </summary>
        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.Bag);
            UnityEngine.GameObject gameObject = objectControl.Resource.Value;
            // Parenting the bag under the shop control's transform makes it move and show with the
            // shop window.
            gameObject.transform.parent = field.Shop.Control.transform;
            field.Shop.GetControl().Enable(true);
            field.Shop.ItemShop.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ChangeTab());
            field.Shop.ItemShop.PageSell.Btn_Sell.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.SellItemInfoOpen();
            field.Bag.Control.bag.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
            field.Bag.Control.bag.ExpandButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Expand();
            field.Bag.Control.bag.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagTab());
            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowGoldLeafInfo();
            field.Bag.Control.bag.MureungInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowMureungInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.BuyMetho();
            field.Bag.Control.bag.CashInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowCashInfo();
            field.Bag.Control.Enable(true);
            // The expand button is active only when the user's bag flyweight has a next size.
            field.Bag.Control.bag.ExpandButton.SetState((Logic.Static.Entity.User.Bag.Flyweight.Next != null), true);
            
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopList = field.Shop.shopListFly.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;

            NGameObject.NControl.NTransactionSet.ItemShop shop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            // The ItemShop control's ShopListFlyweight is set here. setTabName, openShop and every
            // tab builder read it, so this must stay ahead of them.
            shop.ShopListFlyweight = field.Shop.shopListFly;                    
            // Mureung shops open the Mureung bag view and title; every other type uses the regular
            // shop bag and title.
            if( shopList.ShopType.Value.Equals("Mureung"))
            {
                Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Mureung);
                field.Shop.ItemShop.SetTitle(NGameObject.NControl.NTransactionSet.ItemShop.EShopType.Mureung);
            }
            else
            {
                Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Shop);
                field.Shop.ItemShop.SetTitle(NGameObject.NControl.NTransactionSet.ItemShop.EShopType.ItemShop);
            }
          
            // Tabs are labelled and hidden before the first page opens on Buy_0.
            setTabName();
            openShop(NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0);
        }  
      
        /// <summary>
        /// Sets tab visibility and labels by ShopType, and for "Shop" and "ItemShop" moves the Sell
        /// tab onto a free tab slot.
        /// </summary>
        private static void setTabName()
        {
            NGameObject.NControl.NTransactionSet.ItemShop shop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopList = shop.ShopListFlyweight.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
            // "Shop" hides all buy tabs from 0 through Buy_2, then re-enables Buy_0 under the
            // localized buy caption.
            if(shopList.ShopType.Value.Equals("Shop"))
            {
                int tabIndex = 0;

                for (int i = 0; i <= (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_2; i++)
                {
                    shop.SetActiveTab(i, false);
                }
                tabIndex = (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0;
                shop.SetActiveTab(tabIndex, true);
                string key = Language.Static.Instance.GetMessage("ItemShop_BtnBuy");
                
                shop.SetTabName(true, tabIndex, key);                       
                int newTabIndex = (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell;
                // The pre-increment moves the Sell tab to the slot right after Buy_0, for example
                // slot 1 when Buy_0 is 0.
                shop.Tab.arrObj[newTabIndex].transform.localPosition = shop.Tab.arrObj[++tabIndex].transform.localPosition;

            }
            else if(shopList.ShopType.Value.Equals("ItemShop"))
            {
                // Zero means both "no empty slot found" and slot 0. A missing tab 0 is therefore
                // not recorded, and the next missing tab becomes the Sell tab's slot.
                int emptyBtnIndex = 0;
                for (int i = 0; i <= (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_2; i++)
                {
                    ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItemData sellData=null;
                    bool get = shopList.ShopItemTree.TryGetValue(i, out sellData);
                    if(!get)
                    {
                        shop.SetActiveTab(i, false);
                        if( emptyBtnIndex == 0)
                        {
                            emptyBtnIndex = i;
                        }
                    }
                    else
                    {
                        // Tab captions show the level range of that tab's entry, for example
                        // "10~20" for MinLevel 10 and Level 20.
                        string key = sellData.MinLevel.ToString() + "~" + sellData.Level.ToString();
                        shop.SetTabName(false ,i, key);
                    }
                    
                }
                // When every buy tab has content, the Sell tab is "moved" to its own position, so
                // it stays where it is. With tabs 0 and 1 filled and 2 missing, it takes slot 2's
                // position.
                if(emptyBtnIndex == 0)
                {
                    emptyBtnIndex = (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell;
                }
                int newTabIndex = (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell;
                shop.Tab.arrObj[newTabIndex].transform.localPosition = shop.Tab.arrObj[emptyBtnIndex].transform.localPosition;
            }
            else if(shopList.ShopType.Value.Equals("Mureung"))
            {
                // Mureung shops hide every tab up to and including Sell, so only the Buy_0 page
                // opened after this is reachable.
                for (int i = 0; i <= (int)NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell; i++)
                {
                    shop.SetActiveTab(i, false);
                }
            }
        }
             
        /// <summary>
        /// Starts opening a shop for the given table. The rest of setup runs in the load callbacks.
        /// </summary>
        public static void NewOpen(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFly)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // While a shop object exists, further open requests are ignored.
            if (field.Shop != null)
            {
                return;
            }
            field.Shop = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Shop>.Load(LoadCompleteShop);
            // The table is stored after Load returns, which is before LoadCompleteBag reads it
            // only when loading finishes asynchronously.
            field.Shop.shopListFly = shopListFly;
        }
        
        /// <summary>
        /// Public entry for tab changes; it does the same as openShop.
        /// </summary>
        public static void ChangeTab(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
        {
            openShop(eTab);
        }

        /// <summary>
        /// Rebuilds the current tab's page without calling SetTab. It uses the same ShopType
        /// dispatch as openShop, and unknown types do nothing.
        /// </summary>
        public static void ReflashTab()
        {
            NGameObject.NControl.NTransactionSet.ItemShop field = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;

            if ((field.eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0) || (field.eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_1) || (field.eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_2))
            {
                ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopList = field.ShopListFlyweight.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
                if (shopList.ShopType.Value.Equals("Shop"))
                {
                    openBuyShop();
                }
                else if (shopList.ShopType.Value.Equals("ItemShop"))
                {
                    ChangeBuyTab(field.eTab);
                }
                else if (shopList.ShopType.Value.Equals("Mureung"))
                {
                    ChangeBuyTab(field.eTab);
                }
            }
            else if (field.eTab == NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell)
            {
                openSellShop();
            }           
        }

    }
}
