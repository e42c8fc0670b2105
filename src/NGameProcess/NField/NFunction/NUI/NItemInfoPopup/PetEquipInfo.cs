/*
 * Fills the shared pet-equipment item info popup from item table data, the player's level and
 * currency, and optional shop data. Each public Show method sets the popup type, clears the stat
 * list, and calls the private setters in the same order: base info, remaining time, option rows,
 * upgrade row, then suitable-pet rows. Each one ends by pushing the close button onto the
 * back-button stack. ReadInfo and ReadDummyInfo build an ItemInfo for these methods by merging the
 * item's always-on option with its level-stage option through Common.WriteOption. Every Show call
 * writes into the one popup reached through NGameObject.NObject.Static.Instance.Field, so it
 * overwrites whatever the previous call left there.
 */
namespace NGameProcess.NField.NFunction.NUI.NItemInfoPopup
{
    /// <summary>
    /// 팝업 장비 정보
    /// </summary>
    public static class PetEquipInfo /// : 펫 장비 정보
    {
        /// <summary>
        /// 팝업 기본 정보 설정
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetPopupBaseInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Fixed at true, so the destroyed-icon test below reduces to checking that the
            // equipped item's IsSealed flag is true.
            var isDestroyable = true;

            // 플라이급 정보 획득
            var pairFly = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // 아이템 정보 설정
            var itemLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pairFly.Language);
            // The name is looked up in the language table by the flyweight's Language key, and the
            // icon is drawn at custom size factor 2.
            popup.ItemName.SetText(itemLanguage);
            popup.ItemIcon.SetSpriteCustomSize(pairFly.IconName, 2);

            // 파괴 아이콘
            if (null != popup.DestroyedIcon)
            {
                // The checks short-circuit, so an info with no Item or no Equip record hides the
                // icon instead of throwing. The icon is shown only when a live equipped item is
                // present and its sealed flag matches isDestroyable.
                popup.DestroyedIcon.SetActive(info.Item != null && info.Item.Equip != null && isDestroyable == info.Item.Equip.IsSealed);
            }

            // 요구 계급 정보
            var requiredClassTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_RequiredClass_Label");
            var requiredClassName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfo_CommonClass");
            // Pet equipment has no class check here. The content always shows the common-class
            // label in the permission colour, whoever the player is.
            popup.RequiredClass.SetText(requiredClassTitle, requiredClassName);
            popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);

            // 요구 레벨 정보
            var requiredLevelTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_RequiredLevel_Label");
            // The required level is printed straight from the PetEquip table entry, with no
            // language lookup.
            var requiredLevelInt = pairFly.Logic.PetEquip.Level.ToString();
            popup.RequiredLevel.SetText(requiredLevelTitle, requiredLevelInt);

            // 소유 레벨 확인
            var playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            var requiredLevel = pairFly.Logic.PetEquip.Level;
            // Only a strictly higher requirement counts as unmet. For example, with a required
            // level of 30, a level 29 player sees red text, and a level 30 player sees the
            // permission colour.
            if (requiredLevel > playerLevel)
            {
                popup.RequiredLevel.Content.SetColor(UIBase.ReferenceCollection.FontColor.RED);
            }
            else
            {
                popup.RequiredLevel.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);
            }

            // 부위 정보
            var equipPositionTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_PartsType_Label");
            // The part name is a literal string, not a language-table lookup, so it shows the same
            // text in every language.
            var equipPositionName = "펫 장비";
            popup.PartsType.SetText(equipPositionTitle, equipPositionName);

            // 등급 정보
            {
                // The grade row is always hidden for pet equipment, whatever the item data holds.
                popup.Grade.Obj.SetActive(false);
            }

            // This runs last so the bind label is filled after the base fields. Any
            // disposable-bind row is appended to StatList before the option rows; the callers
            // clear StatList before calling SetPopupBaseInfo.
            SetDisposableKarmaScissorsCountInfo(info, ref popup);
        }

        /// <summary>
        /// 잔여 기간 정보 설정
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetExpireRemainInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // 잔여 기간 제거
            popup.ExpireRemainTime.Disable();

            // The row was disabled first, so an info with no live Item (for example one built only
            // from a flyweight) leaves no stale remaining time from an earlier popup.
            if (null == info.Item)
            {
                return;
            }

            string expireRemainDesc;
            // Common.GetExpireRemainDesc decides whether the item has a time limit. On false the
            // row stays disabled, and the popup shows no remaining time.
            var result = Common.GetExpireRemainDesc(info.Item, out expireRemainDesc);
            if (false == result)
            {
                return;
            }

            popup.ExpireRemainTime.Enable();
            popup.ExpireRemainTime.SetText(expireRemainDesc);
        }

        /// <summary>
        /// 잔여 기간 정보 설정
        /// </summary>
        /// <param name="shopItemFlyweight">아이템 플라이급</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetExpireRemainInfoByShopItem(
            Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // 잔여 기간 제거
            popup.ExpireRemainTime.Disable();

            // This overload takes its expiry from a shop-list entry rather than from an owned
            // item. The Mureung shop methods use it because the item being bought has no live
            // instance yet.
            if (null == shopItemFlyweight)
            {
                return;
            }

            string expireRemainDesc;
            // The overload of Common.GetExpireRemainDesc that takes a shop-list item supplies the
            // text; a false result keeps the row hidden, as in SetExpireRemainInfo.
            var result = Common.GetExpireRemainDesc(shopItemFlyweight, out expireRemainDesc);
            if (false == result)
            {
                return;
            }

            popup.ExpireRemainTime.Enable();
            popup.ExpireRemainTime.SetText(expireRemainDesc);
        }

        /// <summary>
        /// 잔여 기간 정보 설정
        /// </summary>
        /// <param name="productListFlyweight">만물상 리스트 플라이급</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetExpireRemainInfoByShopItem(
            Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // 잔여 기간 제거
            popup.ExpireRemainTime.Disable();

            // Same flow as the shop-list overload, but the source is a store product-list
            // flyweight. A null flyweight leaves the row disabled.
            if (null == productListFlyweight)
            {
                return;
            }

            string expireRemainDesc;
            // When the product entry has no expiry description, the method returns with the row
            // still disabled.
            var result = Common.GetExpireRemainDesc(productListFlyweight, out expireRemainDesc);
            if (false == result)
            {
                return;
            }

            popup.ExpireRemainTime.Enable();
            popup.ExpireRemainTime.SetText(expireRemainDesc);
        }

        /// <summary>
        /// Writes the bind text into BindLabel and, when the item has a disposable bind, appends
        /// one stat row with its title and count. It works from info.Flyweight, or else from the
        /// live item's base flyweight. It returns early, changing nothing, when no flyweight can be
        /// found or the popup has no BindLabel.
        /// </summary>
        private static void SetDisposableKarmaScissorsCountInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            var itemFlyweight = info.Flyweight;
            // The fallback to the item's base flyweight is taken only when info carries no
            // flyweight of its own but does hold a live Item.
            if (null == itemFlyweight && null != info.Item)
            {
                itemFlyweight = info.Item.Base.Flyweight;
            }

            if (null == itemFlyweight)
            {
                return;
            }

            // Popup layouts without a BindLabel skip both the bind text and the disposable-bind
            // row, because the method returns before either is written.
            if (null == popup.BindLabel)
            {
                return;
            }

            string bindOption;
            // When WriteBindOption returns false, BindLabel is not touched and keeps whatever text
            // it held before.
            if (Common.WriteBindOption(info.Item, itemFlyweight, out bindOption))
            {
                popup.BindLabel.SetText(bindOption);
            }

            string disposablebindTitle;
            int disposablebindCount;

            // Common.WriteDisposableBind returns the title and remaining count; false means no
            // disposable-bind row is added.
            if (!Common.WriteDisposableBind(info.Item, itemFlyweight, out disposablebindTitle, out disposablebindCount))
            {
                return;
            }

            // Every stat row in this file uses this size: width 0 and height 30. StatList.Add
            // returns the created item, which is then cast to StatListItem.
            var listItemSize = new UnityEngine.Vector2(0f, 30f);
            var listItem = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(listItemSize));
            // The as-cast assumes StatList creates StatListItem rows; any other type would make
            // item null, and SetContents would throw.
            var item = listItem as NGameObject.NControl.NItemInfoPopup.StatListItem;

            var lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            var title = lang.GetMessage("ItemInfoPopup_DisposableUnbindCount");
            item.SetContents(
                disposablebindTitle,
                disposablebindCount.ToString(),
                string.Empty,
                string.Empty);
            // Sorting here reorders the bind row among rows already in StatList. Later setters
            // call Sort again after adding their own rows.
            popup.StatList.Sort();
        }

        /// <summary>
        /// 팝업 옵션 정보 설정 : 옵션 정보 설정
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetPopupOptionInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Walks every option label in the OptionLabel table in container order. Each label's
            // Code is the key used to look up that stat's data in info.
            foreach (var flyweight in ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container)
            {
                var pairFly = flyweight as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;

                NGameObject.NObject.NField.NControl.NItemInfoPopup.IData tempData;
                // Search looks the option code up in info. Codes that Common.WriteOption did not
                // store are skipped, so only the stats this item carries get rows.
                if (false == info.Search(pairFly.Code.Value, out tempData))
                {
                    continue;
                }

                // Only Value-type data gets a zero check; other data types always produce a row. A
                // value row is dropped only when both numbers are zero. For example, CombineValue
                // 0 with ComparedValue 5 still shows, so a stat the compared item has is not
                // hidden.
                if (NGameObject.NObject.NField.NControl.NItemInfoPopup.EDataType.Value == tempData.Type)
                {
                    var valueData = tempData as NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData;
                    if (0 == valueData.CombineValue && 0 == valueData.ComparedValue)
                    {
                        continue;
                    }
                }

                var listItemSize = new UnityEngine.Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(listItemSize));
                var item = listItem as NGameObject.NControl.NItemInfoPopup.StatListItem;
                // Common.SetStatListItem formats the row from the label text and data, and is told
                // whether info is in compare mode through IsCompared.
                Common.SetStatListItem(item, pairFly.Label.Value, tempData, info.IsCompared, false);
            }

            // Sorts once after the loop rather than per row, so the option rows join the bind row
            // in a single reorder.
            popup.StatList.Sort();
        }

        /// <summary>
        /// 팝업 단계 정보 설정 : 단계 정보 설정
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetPopupUpgradeInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup,
            int equipLevel)
        {
            // Always appends exactly one upgrade row whose value is equipLevel as text. For
            // example, equipLevel 3 shows "3". Only ShowInfo passes a real level; every other Show
            // method passes 1.
            var listItemSize = new UnityEngine.Vector2(0f, 30f);
            var listItem = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(listItemSize));
            var item = listItem as NGameObject.NControl.NItemInfoPopup.StatListItem;

            var lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            // The label comes from the language table; the last two content slots are left empty.
            var upgradeLabel = lang.GetMessage("ItemInfoPopup_PetEquip_UpgradeLabel");
            item.SetContents(
                upgradeLabel,
                equipLevel.ToString(),
                string.Empty,
                string.Empty);
        }

        /// <summary>
        /// 팝업 장착펫 정보 설정 : 장착펫 정보 설정
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="popup">팝업 장비 정보 [R/W]</param>
        private static void SetPopupSuitablePet(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // A separator line is drawn only when rows already exist, so an item with no option
            // rows does not open its list with a line.
            if (0 != popup.StatList.Count)
            {
                // 구분 선 설정
                var listItemSize = new UnityEngine.Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(listItemSize));
                var item = listItem as NGameObject.NControl.NItemInfoPopup.StatListItem;
                // DrawLine turns this row into a divider instead of filling it with text.
                item.DrawLine();
            }

            var listItemSize1 = new UnityEngine.Vector2(0f, 30f);
            var listItem1 = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(listItemSize1));
            var item1 = listItem1 as NGameObject.NControl.NItemInfoPopup.StatListItem;

            var lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            var suitablePetLabel = lang.GetMessage("ItemInfoPopup_PetEquip_SuitablePetLabel");
            // This row is the section header for the list of pets that can wear this equipment.
            item1.SetContentsSeparatorSet(suitablePetLabel);

            // 장착 펫 추가
            foreach (var item2 in info.Flyweight.PetEquip.EquipCodeTree)
            {
                var petFlyweightFromEquipCode = item2.Value;
                foreach (var item3 in petFlyweightFromEquipCode.DummyTree)
                {
                    var dummyFlyweight = item3.Value;
                    foreach (var item4 in dummyFlyweight.Pet.PetItemTree)
                    {
                        var petItemFlyweight = item4.Value;

                        var listItemSize2 = new UnityEngine.Vector2(0f, 30f);
                        var listItem2 = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(listItemSize2));
                        var item5 = listItem2 as NGameObject.NControl.NItemInfoPopup.StatListItem;

                        // As in SetPopupBaseInfo, pair must be an Item.BinaryFlyweight, or the
                        // language lookup on the next line throws.
                        var pairPetFly = petItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        var petItemLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pairPetFly.Language);
                        // Only the pet's localized name fills the row; the other three content
                        // slots are empty strings.
                        item5.SetContents(petItemLanguage, string.Empty, string.Empty, string.Empty);
                    }
                }
            }

            // This Sort runs over every row added so far, including the bind row, option rows,
            // upgrade row, separator and header, so the final order comes from StatList's sort
            // rule, not from insertion order.
            popup.StatList.Sort();
        }

        /// <summary>
        /// 장비 정보 읽기
        /// </summary>
        /// <param name="flyweight">아이템 플라이급</param>
        /// <param name="equipLevel">장비 레벨</param>
        /// <returns>아이템 정보</returns>
        public static NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo ReadInfo(
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int equipLevel)
        {
            var itemInfo = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo(flyweight, 1);

            // 상시 옵션 설정
            var optionNormal = new Logic.NFeature.NProperty.NBattler.Option();
            // Each Option is initialized before use; the always-on option comes straight from the
            // flyweight's PetEquip.Option.
            optionNormal.Init();
            optionNormal.Append(flyweight.PetEquip.Option);

            // 단계별 옵션 설정
            var stageFlyweight =
                Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(equipLevel);

            var optionStage = new Logic.NFeature.NProperty.NBattler.Option();
            optionStage.Init();
            if (null != stageFlyweight)
            {
                var optionSub = stageFlyweight.GetOption(flyweight.PetEquip.UsableOption);
                if (null != optionSub)
                {
                    optionStage.Append(optionSub);
                }
            }

            // 보유 정보
            var retainNormal = new Logic.NFeature.NProperty.NBattler.Option();
            // Both retained options are passed to WriteOption but never filled, so the result
            // holds only the always-on and stage values.
            retainNormal.Init();

            // 보유 정보
            var retainStage = new Logic.NFeature.NProperty.NBattler.Option();
            retainStage.Init();

            // 제한 옵션
            var limitByclass = new System.Collections.Generic.Dictionary<short, int>();

            // WriteOption stores the merged values in itemInfo under option codes, and
            // SetPopupOptionInfo later reads them back through info.Search.
            Common.WriteOption(itemInfo,
                optionNormal,
                optionStage,
                retainNormal,
                retainStage);

            // The returned info has had no comparison applied, so its rows render in non-compared
            // form.
            return itemInfo;
        }
                
        /// <summary>
        /// 장비 장비 정보 읽기
        /// </summary>
        /// <param name="flyweight">아이템 플라이급</param>
        /// <returns>아이템 정보</returns>
        public static NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo ReadDummyInfo(
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            // Builds info the same way as ReadInfo, but takes the stage from the item's StartLevel
            // instead of a caller-supplied level. This shows what a fresh copy of the item would
            // give.
            var itemInfo = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo(flyweight, 1);

            // 상시 옵션 설정
            var optionNormal = new Logic.NFeature.NProperty.NBattler.Option();
            optionNormal.Init();
            optionNormal.Append(flyweight.PetEquip.Option);

            // 단계별 옵션 설정
            var optionStage = new Logic.NFeature.NProperty.NBattler.Option();
            optionStage.Init();

            // StartLevel.Index.Value is the level looked up in the PetEquipLevel table; a level
            // with no entry leaves optionStage empty.
            var stageFlyweight =
                Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(
                    flyweight.PetEquip.StartLevel.Index.Value);
            if (null != stageFlyweight)
            {
                var optionSub = stageFlyweight.GetOption(flyweight.PetEquip.UsableOption);
                if (null != optionSub)
                {
                    optionStage.Append(optionSub);
                }
            }

            // 보유 정보
            var retainNormal = new Logic.NFeature.NProperty.NBattler.Option();
            retainNormal.Init();

            // 보유 정보
            var retainStage = new Logic.NFeature.NProperty.NBattler.Option();
            retainStage.Init();

            // 제한 옵션
            var limitByclass = new System.Collections.Generic.Dictionary<short, int>();

            // The retained options are empty here too, so the popup reflects only the table values
            // for the start level.
            Common.WriteOption(itemInfo,
                optionNormal,
                optionStage,
                retainNormal,
                retainStage);

            return itemInfo;
        }

        /// <summary>
        /// 아이템 정보 보기
        /// </summary>
        /// <param name="flyweight">아이템 플라이급</param>
        /// <param name="isBagItem">가방 아이템 여부</param>
        public static void ShowInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int equipLevel, bool isBagItem)
        {
            // All Show methods share this one popup control, so setting the type and clearing the
            // lists must happen before anything is filled.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            var popup = fieldObj.ItemInfoPopup.Control;
            // The type is set before filling, so the layout matches the single-item pet-equip
            // view.
            popup.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipSingleItem);

            // A bag item can be equipped but not unequipped, so only its Equip button is enabled.
            // Any other item is treated as worn and gets only UnEquip. IsBagItem records which
            // case applies for the popup's own handlers.
            if (true == isBagItem)
            {
                popup.PetEquipPopup.IsBagItem = true;
                popup.PetEquipPopup.EquipButton.Enable();
                popup.PetEquipPopup.UnEquipButton.Disable();
            }
            else
            {
                popup.PetEquipPopup.IsBagItem = false;
                popup.PetEquipPopup.EquipButton.Disable();
                popup.PetEquipPopup.UnEquipButton.Enable();
            }

            // Builds info from the flyweight at the given equipLevel, so the option and upgrade
            // rows reflect that level.
            var info = ReadInfo(flyweight, equipLevel);
            // Clearing before the setters run keeps rows from a previous item out of this popup,
            // since every setter only appends.
            popup.PetEquipPopup.SingleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref popup.PetEquipPopup.SingleItemInfoPopup);
            SetExpireRemainInfo(info, ref popup.PetEquipPopup.SingleItemInfoPopup);
            SetPopupOptionInfo(info, ref popup.PetEquipPopup.SingleItemInfoPopup);
            // This is the only caller that passes the real equipLevel to the upgrade row; the
            // other methods pass 1.
            SetPopupUpgradeInfo(info, ref popup.PetEquipPopup.SingleItemInfoPopup, equipLevel);

            SetPopupSuitablePet(info, ref popup.PetEquipPopup.SingleItemInfoPopup);

            // Registering the close button lets back navigation close this popup.
            NGameObject.NControl.StackBackButton.Push(popup.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 아이템 비교 정보 보기 (가방 -> 장착 아이템)
        /// </summary>
        public static void ShowBagItemComparedInfo(
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int equipLevel,
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight compareFlyweight, int compareEquipLevel)
        {
        }

        /// <summary>
        /// 아이템 구매 정보 보여주기 (아이템 상점)
        /// </summary>
        /// <param name="info">아이템 정보</param>
        public static void ShowItemShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            fieldObj.ItemInfoPopup.Control.SetType(
                NGameObject.NControl.ItemInfoPopup.EType.PetEquipItemShopBuySingItem);

            // The shop methods fill the single-item view the same way ShowInfo does, but use an
            // ItemInfo prepared by the caller.
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            // The upgrade row always shows 1 here, whatever level info was built at.
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);
            // The price is widened to long for the price label.
            fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.SetText((long)price);

            // Same back-button registration as every other Show method.
            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 아이템 판매 정보 보여주기 (아이템 상점)
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="price">판매 가격</param>
        public static void ShowItemShopSellItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            fieldObj.ItemInfoPopup.Control.SetType(
                NGameObject.NControl.ItemInfoPopup.EType.PetEquipItemShopSellSingItem);

            // The sell view fills the same fields as the buy view; only the popup type differs.
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);
            // The sale price goes into the same ItemShopPrice label the buy view uses.
            fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.SetText((long)price);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 아이템 구매 정보 보여주기 (금낙엽 상점)
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="comparedInfo">비교 아이템 정보</param>
        public static void ShowGoldLeafShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo comparedInfo, int price)
        {
            // Fills two panes, the offered item and the item it is compared to, in one popup.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipGoldLeafShopBuySingItem);
            // comparedInfo must be non-null; its live item is recorded as the popup's focused
            // comparison item.
            fieldObj.ItemInfoPopup.FocusComparedItem = comparedInfo.Item;

            var singleItemInfoPopup =
                fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            var comparedItemInfoPopup =
                fieldObj.ItemInfoPopup.Control.PetEquipPopup.ComparedItemInfoPopup;

            // Each info is compared against the other before any popup is filled, because
            // SetPopupOptionInfo reads IsCompared and the compared values. Calling NewCompare
            // after the Set calls would leave the rows uncompared.
            info.NewCompare(comparedInfo);
            comparedInfo.NewCompare(info);

            singleItemInfoPopup.StatList.RemoveAll();
            // Both panes are cleared, because each one is filled from scratch below.
            comparedItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            // The compared pane goes through the same five setters, so it shows the same sections
            // as the offered item.
            SetPopupBaseInfo(comparedInfo, ref comparedItemInfoPopup);
            SetExpireRemainInfo(comparedInfo, ref comparedItemInfoPopup);
            SetPopupOptionInfo(comparedInfo, ref comparedItemInfoPopup);
            SetPopupUpgradeInfo(comparedInfo, ref comparedItemInfoPopup, 1);
            SetPopupSuitablePet(comparedInfo, ref comparedItemInfoPopup);

            var priceStr = price.ToString();
            var property = Logic.Static.Entity.User.Bag.GoldLeaf;
            // The player's gold leaf is compared with the price. For example, a price of 1500 with
            // 1000 held gets the markup prefix, while holding exactly 1500 shows plain "1,500".
            // The n0 format adds group separators and no decimals.
            if (property < price)
            {
                priceStr = string.Format("[FF0000]{0:n0}", price);
            }
            else
            {
                priceStr = string.Format("{0:n0}", price);
            }
            // Only the offered item's pane shows the price.
            fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.GoldLeafShopPrice.SetText(priceStr);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 아이템 구매 정보 보여주기 (금낙엽 상점)
        /// </summary>
        /// <param name="info">아이템 정보</param>
        public static void ShowGoldLeafShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            // This single-pane gold leaf view uses its own popup type, PetEquipGoldLeafShopBuy,
            // and sets no comparison focus.
            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipGoldLeafShopBuy);

            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;

            singleItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            var priceStr = price.ToString();
            var property = Logic.Static.Entity.User.Bag.GoldLeaf;
            // Same affordability rule as the compared overload: the prefix is added only when the
            // held gold leaf is below the price.
            if (property < price)
            {
                priceStr = string.Format("[FF0000]{0:n0}", price);
            }
            else
            {
                priceStr = string.Format("{0:n0}", price);
            }
            fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.GoldLeafShopPrice.SetText(priceStr);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 장착 아이템 정보 보여주기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        public static void ShowSuitItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            // Unlike the shop methods, this one and the storage and auction methods set the popup
            // type after the rows are filled.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;

            singleItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            // The equipped-item type selects the layout for an item the pet is currently wearing.
            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipEquipedItem);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 보관 아이템 정보 보기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        public static void ShowStorageItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            // Same fill sequence as ShowSuitItemInfo; only the popup type set afterwards differs.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;

            singleItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipStorageItem);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 보관함에 있는 가방 아이템 정보 보기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        public static void ShowStorageBagItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            // This is the storage-view variant for a bag item, told apart from other storage items
            // only by the popup type.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;

            singleItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipStorageBagItem);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 경매 아이템 구매 정보 보기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="price">입찰 가격</param>
        public static void ShowAuctionBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, long price)
        {
            // Fills the item rows before the bid price, so the price label is written after the
            // list is built.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;

            singleItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            singleItemInfoPopup.AuctionPrice.SetText(price);
            // Money minus the bid decides the colour. For example, 800 money against a 1000 bid
            // gives -200, and the price turns red. An exact match gives 0 and keeps the orange
            // colour (0.9, 0.5, 0).
            var userMoney = Logic.Static.Entity.User.Bag.Money - price;
            if (0 > userMoney)
            {
                singleItemInfoPopup.AuctionPrice.SetColor(UnityEngine.Color.red);
            }
            else
            {
                singleItemInfoPopup.AuctionPrice.SetColor(new UnityEngine.Color(0.9f, 0.5f, 0f));
            }

            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipAuctionBuyItem);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 경매 아이템 판매 정보 보기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        public static void ShowAuctionSellItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            // Same fill sequence as the buy view, with no price written.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;

            singleItemInfoPopup.StatList.RemoveAll();

            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipAuctionSellItem);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 이벤트 코인 아이템 구매 정보 보기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="shopItemFlyweight">아이템 상점 아이템 플라이급</param>
        public static void ShowEventCoinShopBuyItemInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            // The coin-shop view shows its cost as coin icons and counts instead of a single
            // price.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            fieldObj.ItemInfoPopup.Control.SetType(
                NGameObject.NControl.ItemInfoPopup.EType.PetEquipEventCoinShopBuySingItem);

            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            // 교환 가격 설정
            var count = shopItemFlyweight.CoinItems.Count;
            if (0 < count && count <= fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.EventCoinShopPriceSet.Length)
            {
                var currentEventCoinShopPorceSet = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.EventCoinShopPriceSet[count - 1];
                currentEventCoinShopPorceSet.gameObject.SetActive(true);
                // Icons and texts are matched to coins by their order in GetComponentsInChildren,
                // so the chosen set must hold at least count of each.
                var itemIcons = currentEventCoinShopPorceSet.GetComponentsInChildren<UIBase.NComponent.CUIItemIcon>();
                var texts = currentEventCoinShopPorceSet.GetComponentsInChildren<UIBase.NComponent.CUIText>();
                int index = 0;
                foreach (var item in shopItemFlyweight.CoinItems)
                {
                    // Each coin's Code.pair must be an Item.BinaryFlyweight to supply the icon
                    // name; its Count value becomes the quantity text.
                    var currentFlyweight = item.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    // Coin icons are drawn at size factor 1.3, smaller than the item's own icon at
                    // 2.
                    itemIcons[index].SetSpriteCustomSize(currentFlyweight.IconName, 1.3f);
                    var countStr = item.Count.Value.ToString();
                    texts[index].SetText(countStr);
                    ++index;
                }
            }

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 이벤트 코인 아이템 구매 정보 보기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="productListFlyweight">만물상 리스트 플라이급</param>
        public static void ShowEventCoinShopBuyItemInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            // This overload reads the coin costs from a store product-list entry; the layout
            // choice and fill are the same as the shop-list overload.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            fieldObj.ItemInfoPopup.Control.SetType(
                NGameObject.NControl.ItemInfoPopup.EType.PetEquipEventCoinShopBuySingItem);

            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            // 교환 가격 설정
            var count = productListFlyweight.CoinItems.Count;
            if (0 < count && count <= fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.EventCoinShopPriceSet.Length)
            {
                var currentEventCoinShopPorceSet = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.EventCoinShopPriceSet[count - 1];
                currentEventCoinShopPorceSet.gameObject.SetActive(true);
                var itemIcons = currentEventCoinShopPorceSet.GetComponentsInChildren<UIBase.NComponent.CUIItemIcon>();
                var texts = currentEventCoinShopPorceSet.GetComponentsInChildren<UIBase.NComponent.CUIText>();
                int index = 0;
                foreach (var item in productListFlyweight.CoinItems)
                {
                    // Each coin must resolve to an Item.BinaryFlyweight through Code.pair, or the
                    // icon lookup throws.
                    var currentFlyweight = item.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    itemIcons[index].SetSpriteCustomSize(currentFlyweight.IconName, 1.3f);
                    var countStr = item.Count.Value.ToString();
                    texts[index].SetText(countStr);
                    ++index;
                }
            }

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 이벤트 코인 아이템 판매 정보 보여주기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="price">판매 가격</param>
        public static void ShowEventCoinShopSellItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            // This view uses the same sell popup type as the item shop sell view.
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            fieldObj.ItemInfoPopup.Control.SetType(
                NGameObject.NControl.ItemInfoPopup.EType.PetEquipItemShopSellSingItem);

            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            SetExpireRemainInfo(info, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 무릉 상점 아이템 구매 정보 보여주기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="price">구매 가격</param>
        public static void ShowDummyMureungShopBuyItemInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            // The Mureung shop view has its own popup type and shows the price in the MureungPrice
            // label.
            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetMureungShopBuySingItem);

            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            // The remaining time comes from the shop entry, not from info.Item, so it shows the
            // term the bought item would have.
            SetExpireRemainInfoByShopItem(shopItemFlyweight, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);
            // The price is widened to long before being written to the label.
            fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.MureungPrice.SetText((long)price);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }

        /// <summary>
        /// 무릉 상점 아이템 구매 정보 보여주기
        /// </summary>
        /// <param name="info">아이템 정보</param>
        /// <param name="price">구매 가격</param>
        public static void ShowDummyMureungShopBuyItemInfo(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info,
            int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            var fieldObj = NGameObject.NObject.Static.Instance.Field;
            // The product-list overload fills the same fields as the shop-list overload.
            fieldObj.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetMureungShopBuySingItem);

            var singleItemInfoPopup = fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup;
            singleItemInfoPopup.StatList.RemoveAll();
            SetPopupBaseInfo(info, ref singleItemInfoPopup);
            // Expiry is taken from the store product-list entry, through the overload of
            // SetExpireRemainInfoByShopItem for that type.
            SetExpireRemainInfoByShopItem(productListFlyweight, ref singleItemInfoPopup);
            SetPopupOptionInfo(info, ref singleItemInfoPopup);
            SetPopupUpgradeInfo(info, ref singleItemInfoPopup, 1);
            SetPopupSuitablePet(info, ref singleItemInfoPopup);
            fieldObj.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.MureungPrice.SetText((long)price);

            NGameObject.NControl.StackBackButton.Push(fieldObj.ItemInfoPopup.Control.PetEquipPopup.CloseButton);
        }
    }
}
