/*
 * Fills the package-contents panel of the item info popup, for crystal shop and store content
 * only. The public entry points activate the panel and pass the focused or multiple-view flyweight
 * to Setting. Setting writes the package's own name, icon, grade and description. It then looks up
 * the shop entry by the index carried on the info data and adds one list row for each contained
 * item, showing icon, grade, count, name, price, bonus state and period. Each row's detail button
 * gets its own handler, and the list is repositioned and sorted once all rows exist.
 */
namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
        using Swift.Infra.NFlyweight;
        using Logic.NTable.NDynamic;
        using NGameObject.NControl.NItemInfoPopup;
        using NGameObject.NControl.NItemInfoPopupNew.NCommon;
        using NGameObject.NControl.NItemInfoPopupNew.NCommon.NListItems;
        using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;
        using UnityEngine;
        using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
        using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem;

        public static class PackageItems
        {
                /// <summary>
                /// For the two shop content types, infoData must be a CristalShopInfo, because its
                /// CristalShopIndex is read later. multipleOpenType is only forwarded to each row's
                /// detail handler.
                /// </summary>
                public static void Setting(BasePackageItemsSet basePackageItemsSet,
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight,
        NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData,
        int multipleOpenType = 0)
                {
                        // 크리스탈샵, 상점 일때만
                        if (infoData.ContentsType != NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.CristalShop &&
                            infoData.ContentsType != NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.Store)
                        {
                                // Any other content type returns before anything is written, so
                                // the panel keeps whatever it showed before.
                                return;
                        }

                        NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo cristalInfo = infoData as NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
                        BasePackageItems baseItems = basePackageItemsSet.BaseItem;

                        // Name, icon, grade and description code are read from the paired
                        // client-side flyweight.
                        BinaryFlyweight itemFlyweight = flyweight.pair as BinaryFlyweight;

                        string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
                        baseItems.TextName.SetText(itemName);

                        //아이템 아이콘
                        baseItems.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);

                        //장비 등급 이미지 표시
                        baseItems.ItemGrade.gameObject.SetActive(false);
                        // The grade image is hidden first and shown only when the item has
                        // equipment data with a grade, so packages without equipment data show no
                        // grade.
                        if (itemFlyweight.Equip.Null == false
                         && null != itemFlyweight.Equip.Grade)
                        {
                                baseItems.ItemGrade.gameObject.SetActive(true);

                                ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight gradeFlyweight =
        itemFlyweight.Equip.Grade;
                                baseItems.ItemGrade.SetSprite(gradeFlyweight.IconName.Value);
                        }

                        //아이템 설명
                        NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy itemStrategy = itemFlyweight.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
                        string itemDescription = itemStrategy.GetConsumableDescription(flyweight);
                        baseItems.TextItemDescription.SetText(itemDescription);

                        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight descriptionFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(itemFlyweight.Description);
                        // The description object is activated before the check, so a panel that an
                        // earlier item had hidden shows the description again. It is hidden only
                        // when the language table has no entry for the description code.
                        baseItems.TextItemDescription.gameObject.SetActive(true);
                        if (descriptionFlyweight == null)
                        {
                                baseItems.TextItemDescription.gameObject.SetActive(false);
                        }

                        // When the shop index finds no entry, the header stays filled but no rows
                        // are added, and the list is neither repositioned nor sorted.
                        CristalShop cristalFlyweight = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalInfo.CristalShopIndex);
                        if (cristalFlyweight == null)
                        {
                                return;
                        }

                        foreach (CristalShop.PackageItemData packageItemData in cristalFlyweight.PackageItemList)
                        {
                                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemType = packageItemData.ItemFlyweight;
                                BinaryFlyweight cristalType = itemType.pair as BinaryFlyweight;

                                // Rows are appended to the list as it stands. The created row is
                                // cast to PackageItemsListItem, which the list must produce for
                                // the row fields below to be reachable.
                                UIBase.NObject.NList.UIListItem item = baseItems.ItemList.Add(new UIBase.NComponent.NList.ListItem(), false);
                                PackageItemsListItem packageItemListItem = item as PackageItemsListItem;

                                // Each new row starts in the unselected state.
                                packageItemListItem.DefaultBoxObject.SetActive(true);
                                packageItemListItem.SelectedBoxObject.SetActive(false);

                                packageItemListItem.ItemIcon.SetSpriteCustomSize(cristalType.IconName, 2);

                                packageItemListItem.ItemGrade.gameObject.SetActive(false);
                                if (cristalType.Equip.Null == false
                                 && null != cristalType.Equip.Grade)
                                {
                                        packageItemListItem.ItemGrade.gameObject.SetActive(true);

                                        ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight gradeFlyweight =
                                cristalType.Equip.Grade;
                                        packageItemListItem.ItemGrade.SetSprite(gradeFlyweight.IconName.Value);
                                }

                                // The stack count is passed to the label as a long.
                                packageItemListItem.TextStackCount.SetText((long)packageItemData.StackCount);

                                string packageItemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(cristalType.Language);
                                packageItemListItem.TextName.SetText(packageItemName);

                                // A plain price is prefixed with a markup tag, for example Price
                                // 300 gives "[F37200]300".
                                string priceColor = "[F37200]{0}";
                                string price = string.Format(priceColor, packageItemData.Price);

                                packageItemListItem.TextCost.SetText(price);
                                packageItemListItem.BonusObject.SetActive(false);

                                // Bonus rows overwrite that text and show the bonus marker, which
                                // non-bonus rows keep hidden. For example, Price 300 gives
                                // "[888888][s]300[/s] [F37200]0", which is the original price
                                // inside [s] tags followed by a literal 0.
                                if (packageItemData.Bonus)
                                {
                                        string bonusPriceColor = "[888888][s]{0}[/s] [F37200]0";
                                        price = string.Format(bonusPriceColor, packageItemData.Price);

                                        packageItemListItem.TextCost.SetText(price);
                                        packageItemListItem.BonusObject.SetActive(true);
                                }

                                // Rows without a period table entry show an empty period text.
                                string expireDateString = string.Empty;
                                if (packageItemData.PeriodFlyweight != null)
                                {
                                        // The period text is built from the contained item's
                                        // logic-side flyweight, not from its client-side pair.
                                        expireDateString = Common.GetPeriodText(itemType, packageItemData.PeriodFlyweight);
                                }
                                packageItemListItem.TextPeriod.SetText(expireDateString);

                                // Each row gets a new handler holding the open type, the contained
                                // item's logic-side flyweight and the whole list. The row itself
                                // is registered as the button's return key.
                                packageItemListItem.BtnDetail.Handler = new BtnDetail(multipleOpenType, itemType, baseItems.ItemList);
                                packageItemListItem.BtnDetail.SetReturnKey(packageItemListItem);
                        }

                        // Repositioning and sorting run once after every row is added, not once
                        // per row.
                        baseItems.ItemList.ResetPosition();
                        baseItems.ItemList.Sort();
                }

                public static void BasePopupSetting(BasePackageItemsSet basePackageItemsSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData, int multipleOpenType = 0)
                {
                        basePackageItemsSet.gameObject.SetActive(true);

                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = infoData.FocusItemFlyweight;

                        Setting(basePackageItemsSet, flyweight, infoData, multipleOpenType);
                }

                /// <summary>
                /// The multiple view always passes open type 0 to the row detail handlers. It also
                /// sets a close-button handler and moves the panel to local x -504 with y and z at
                /// zero.
                /// </summary>
                public static void MultipleBasePopupSetting(BasePackageItemsSet basePackageItemsSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
                {
                        basePackageItemsSet.gameObject.SetActive(true);

                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = infoData.MultipleItemFlyweight;

                        Setting(basePackageItemsSet, flyweight, infoData, 0);

                        basePackageItemsSet.BtnClose.Handler = new BtnClose();
                        basePackageItemsSet.transform.localPosition = new UnityEngine.Vector3(-504, 0.0f, 0.0f);
                        basePackageItemsSet.gameObject.transform.localPosition = new UnityEngine.Vector3(-504, 0.0f, 0.0f);
                }
        }
}
