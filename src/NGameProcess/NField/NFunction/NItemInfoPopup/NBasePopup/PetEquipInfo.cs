/*
 * Builds the equipment-style item info panel for pet equipment, optionally beside a compared item.
 * ReadInfo and ReadDummyInfo turn a flyweight into an ItemInfo by merging its base options with
 * the level-dependent usable option: the first at a given level, the second at the table's start
 * level. Setting clears a panel's stat list and fills it in a fixed order: header labels and bind
 * rows, then option rows, an upgrade-level row and the list of pets that can use the item. The
 * public entry points choose the flyweights and levels, link two infos through NewCompare when a
 * compared item exists, and fill one or two panels.
 */
namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
        using System.Collections.Generic;
        using Logic.NTable.NDynamic;
        using NGameObject.NControl.NItemInfoPopup;
        using NGameObject.NControl.NItemInfoPopupNew.NCommon;
        using NGameObject.NObject.NField.NControl.NItemInfoPopup;
        using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;
        using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem;
        using Swift.Infra.NFlyweight;
        using UnityEngine;

        public static class PetEquipInfo
        {
                /// <summary>
                /// Writes the fixed header fields. The class line always shows the common-class
                /// message, and the parts type is a fixed literal rather than a language-table
                /// message.
                /// </summary>
                private static void SetPopupBaseInfo(ItemInfo info, ref BaseEquip popup)
                {
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                        //이름
                        string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
                        popup.ItemName.SetText(itemName);

                        //아이콘
                        popup.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);

  //장비 가능 직업
  //펫 장비에서 사용
  string requiredClassKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_RequiredClass_Label"); //"장비 가능 : "
  string requiredClassValue = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfo_CommonClass");
  popup.RequiredClass.SetText(requiredClassKey, requiredClassValue);
  popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);

  //Level 출력
  //펫 장비에서 사용
  string requiredLevelKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_RequiredLevel_Label"); //"요구 레벨 : "
  string requiredLevelValue = itemFlyweight.Logic.PetEquip.Level.ToString();
  popup.RequiredLevel.SetText(requiredLevelKey, requiredLevelValue);

 //레벨 부족시 폰트 색상
      int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
      int itemLevel = itemFlyweight.Logic.PetEquip.Level;
      if(itemLevel > playerLevel)
        {
            popup.RequiredLevel.Content.SetColor(UIBase.ReferenceCollection.FontColor.RED);
        }
    

   //파츠 타입
   //펫 장비에서 사용
  string partsTypeKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_PartsType_Label"); //부위 : "

  string partsTypeValue = "펫 장비";
  popup.PartsType.SetText(partsTypeKey, partsTypeValue);

                        // The grade object is hidden for every pet equipment panel.
                        popup.Grade.Obj.SetActive(false);

                        // Bind rows are added here, so they enter the stat list before any option
                        // row.
                        SetDisposableKarmaScissorsCountInfo(info, ref popup);
                }

                /// <summary>
                /// Sets the bind label and, when the helper reports a one-use unbind count, adds a
                /// stat row for it.
                /// </summary>
                private static void SetDisposableKarmaScissorsCountInfo(ItemInfo info, ref BaseEquip popup)
                {
                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = info.Flyweight;
                        
                        // When the info has no flyweight, the owned item's base flyweight is used
                        // instead. With neither, or when the panel has no bind label, nothing is
                        // written, including the stat row.
                        if(null == itemFlyweight && null != info.Item)
                        {
                                itemFlyweight = info.Item.Base.Flyweight;
                        }
                        if(null == itemFlyweight)
                        {
                                return;
                        }

                        if (null == popup.BindLabel)
                        {
                                return;
                        }
                        
                        string bindText = null;

                        // The owned item is passed so the bind text can reflect that item's state.
                        // The label is set and enabled only when the helper returns true.
                        if (Common.WriteBindOption(info.Item, itemFlyweight, out bindText) == true)
                        {
                                popup.BindLabel.SetText(bindText);
                                popup.BindLabel.Enable();
                        }

                                string title;
                                int count;
                        // The row shows the title and count returned by the helper, for example a
                        // count of 2 appears as "2" in the value column. The list is sorted right
                        // after the row is added.
                        if (Common.WriteDisposableBind(info.Item, itemFlyweight, out title, out count) == true)
                        {
                                Vector2 itemSize = new UnityEngine.Vector2(0, 30);
                                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(itemSize), false);
                                StatListItem statItem = item as StatListItem;
                                ClientLogic.Table.NFlyweight.NLanguage.Language.Static Languagestatic = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                                string titleText = Languagestatic.GetMessage("ItemInfoPopup_DisposableUnbindCount");
                                statItem.SetContents(title, count.ToString(), string.Empty, string.Empty, false);
                                popup.StatList.Sort();
                        }

                }

                /// <summary>
                /// Walks every option label in the table container in enumeration order and adds a
                /// row for each option code that the info holds.
                /// </summary>
                private static void SetPopupOptionInfo(ItemInfo info, ref BaseEquip popup)
                {
                        Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
                        IEnumerator<AFlyweight> enumerator = container.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight itemFlyweight = enumerator.Current as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
                                IData data;
                                // Labels whose code is absent from the info get no row.
                                if (!info.Search(itemFlyweight.Code.Value, out data))
                                        continue;

                                // A value entry is skipped only when both its combined value and
                                // its compared value are zero. An option that is zero here but
                                // nonzero on the compared item therefore still gets a row.
                                if (data.Type == EDataType.Value)
                                {
                                        ValueData valueData = data as ValueData;
                                        if (valueData.CombineValue == 0 && valueData.ComparedValue == 0)
                                                continue;
                                }

                                Vector2 itemSize = new UnityEngine.Vector2(0, 30);
                                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(itemSize), false);
                                StatListItem statItem = item as StatListItem;

                                // Row text and comparison display are delegated to
                                // Common.SetStatListItem, using the label text and the info's
                                // comparison flag.
                                Common.SetStatListItem(statItem, itemFlyweight.Label.Value, data, info.IsCompared, false, string.Empty);
                        }

                        popup.StatList.Sort();
                }

                /// <summary>
                /// Adds one row with the upgrade label and the level number, for example level 3
                /// shows "3". The info argument is not read.
                /// </summary>
                private static void SetPopupUpgradeInfo(ItemInfo info, ref BaseEquip popup, int equipLevel)
                {

                        Vector2 itemSize = new UnityEngine.Vector2(0, 30);
                        UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(itemSize), false);
                        StatListItem statItem = item as StatListItem;

                        string levelupText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_PetEquip_UpgradeLabel");
                        statItem.SetContents(levelupText, equipLevel.ToString(), string.Empty, string.Empty, false);
                }

                private static void SetPopupSuitablePet(ItemInfo info, ref BaseEquip popup)
                {
                        // A divider row is drawn only when rows already exist. When called from
                        // Setting, the upgrade row has just been added, so the divider always
                        // appears there.
                        if(popup.StatList.Count != 0)
                        {
                                Vector2 lineSize = new UnityEngine.Vector2(0, 30);
                                UIBase.NObject.NList.UIListItem lineItem = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(lineSize), false);
                                StatListItem itemStat = lineItem as StatListItem;
                                itemStat.DrawLine();
                        }


                        Vector2 itemHeader = new UnityEngine.Vector2(0, 30);
                        UIBase.NObject.NList.UIListItem headerItem = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(itemHeader), false);
                        StatListItem statHeaderItem = headerItem as StatListItem;

                        string header = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_PetEquip_SuitablePetLabel");
                        // The header row uses the separator layout instead of label and value
                        // contents.
                        statHeaderItem.SetContentsSeparatorSet(header);

                        


                        // Suitable pets are found by walking each equip code of the item, each
                        // dummy entry under that code, and each pet item under that dummy. Pets
                        // are not merged, so a pet reached through several paths gets one row per
                        // path.
                        foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight, Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight> petEquipCodeFlyweight in info.Flyweight.PetEquip.EquipCodeTree)
                        {
                                Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight petEquipCode = petEquipCodeFlyweight.Value;

                                foreach (Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight in petEquipCode.DummyTree.Values)
                                {
                                        foreach(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight pet in dummyFlyweight.Pet.PetItemTree.Values)
                                        {
                                                Vector2 itemSize = new UnityEngine.Vector2(0, 30);
                                                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(itemSize), false);
                                                StatListItem statItem = item as StatListItem;

                                                // The pet's display name comes from its paired
                                                // client-side flyweight.
                                                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight petItem = pet.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                                                string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(petItem.Language);
                                                statItem.SetContents(name, string.Empty, string.Empty, string.Empty, false);
                                        }
                                }
                        }

                        popup.StatList.Sort();
                }

                /// <summary>
                /// equipLevel selects the PetEquipLevel table row by index, and that row supplies
                /// the level-dependent part of the options.
                /// </summary>
                public static ItemInfo ReadInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int equipLevel)
                {
                        ItemInfo info = new ItemInfo(flyweight, 1);

                        //베이스 옵션
                        Logic.NFeature.NProperty.NBattler.Option baseOption = new Logic.NFeature.NProperty.NBattler.Option();
                        baseOption.Init();
                        baseOption.Append(flyweight.PetEquip.Option);

                        // When no row exists for equipLevel, or the row has no option for the
                        // item's usable option, the enchant set stays empty and only the base
                        // options are written.
                        Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight petEquipLevel = Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(equipLevel);

                        //공용 강화 옵션
                        Logic.NFeature.NProperty.NBattler.Option enchantOption = new Logic.NFeature.NProperty.NBattler.Option();
                        enchantOption.Init();
                        if (petEquipLevel != null)
                        {
                                Logic.NTable.NSubFlyweight.Option consumableOption = petEquipLevel.GetOption(flyweight.PetEquip.UsableOption);
                                if (null != consumableOption)
                                {
                                        enchantOption.Append(consumableOption);
                                }
                        }

                        // The composite and random sets are initialized but left empty, so
                        // WriteOption still receives all four option sets.
                        Logic.NFeature.NProperty.NBattler.Option compositeOption = new Logic.NFeature.NProperty.NBattler.Option();
                        compositeOption.Init();

                        //옵션 없음 - 펫 장비 강화에서는 적용하지 않음
                        Logic.NFeature.NProperty.NBattler.Option randomOption = new Logic.NFeature.NProperty.NBattler.Option();
                        randomOption.Init();

                        Dictionary<short, int> refinableOptionCount = new Dictionary<short, int>();

                        // WriteOption merges the four option sets into info, and the option rows
                        // later read their values from it.
                        Common.WriteOption(info, baseOption, enchantOption, compositeOption, randomOption);
                        return info;
                }

                /// <summary>
                /// Works like ReadInfo, but the level comes from the flyweight's start level, so it
                /// needs no owned item.
                /// </summary>
                public static ItemInfo ReadDummyInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
                {
                        ItemInfo info = new ItemInfo(flyweight, 1);

                        //베이스 옵션
                        Logic.NFeature.NProperty.NBattler.Option baseOption = new Logic.NFeature.NProperty.NBattler.Option();
                        baseOption.Init();
                        baseOption.Append(flyweight.PetEquip.Option);

                        //공용 강화 옵션
                        Logic.NFeature.NProperty.NBattler.Option enchantOption = new Logic.NFeature.NProperty.NBattler.Option();
                        enchantOption.Init();
                        Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight petEquipLevel = Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(flyweight.PetEquip.StartLevel.Index.Value);
                        if (petEquipLevel != null)
                        {
                                Logic.NTable.NSubFlyweight.Option consumableOption = petEquipLevel.GetOption(flyweight.PetEquip.UsableOption);
                                if (null != consumableOption)
                                {
                                        enchantOption.Append(consumableOption);
                                }
                        }

                        Logic.NFeature.NProperty.NBattler.Option compositeOption = new Logic.NFeature.NProperty.NBattler.Option();
                        compositeOption.Init();

                        //옵션 없음 - 펫 장비 강화에서는 적용하지 않음
                        Logic.NFeature.NProperty.NBattler.Option randomOption = new Logic.NFeature.NProperty.NBattler.Option();
                        randomOption.Init();

                        Dictionary<short, int> refinableOptionCount = new Dictionary<short, int>();

                        Common.WriteOption(info, baseOption, enchantOption, compositeOption, randomOption);

                        return info;
                }

                /// <summary>
                /// The call order matters. Clearing first leaves no old rows in the panel, bind
                /// rows land before option rows, and the upgrade row comes before the pet list so
                /// the divider is drawn. The upgrade row shows the start level of the passed
                /// flyweight.
                /// </summary>
                private static void Setting(BaseEquip baseEquip, ItemInfo itemInfo, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
                {
                        ///스탯 리스트 제거
                        baseEquip.StatList.RemoveAll();

                        //펫 장비는 장비 품목 출력 면제
                        SetPopupBaseInfo(itemInfo, ref baseEquip);

                        //펫 장비는 강화 수치에 따른 가변 옵션 없음
                        SetPopupOptionInfo(itemInfo, ref baseEquip);

                        SetPopupUpgradeInfo(itemInfo, ref baseEquip, flyweight.PetEquip.StartLevel.Index.Value);

                        SetPopupSuitablePet(itemInfo, ref baseEquip);
                }
                ///<summary>
                ///인포 데이터를 기반으로 팝업을 세팅한다. 각 타입에 따라 다른 취급이 필요하다.
                ///</summary>
                public static void BasePopupSetting(BaseEquipSet baseEquipSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
                {
                        baseEquipSet.gameObject.SetActive(true);

                        //테이블 기반 정보
                        ItemInfo itemInfo = ReadDummyInfo(infoData.FocusItemFlyweight);

                        //아이템이 있다면, 아이템의 데이터를 기반으로 정확한 수치를 출력
                        Logic.NFeature.Item item = infoData.FocusItem;
                        // The start-level table data is replaced only when an owned item with pet
                        // equipment data and a start level exists.
                        if (item != null
                            && item.Base.Flyweight.PetEquip.Null == false
                            && item.Base.Flyweight.PetEquip.StartLevel != null)
                        {
                                // The level is read from the owned item's base flyweight, while
                                // the options still come from the focused flyweight.
                                itemInfo = ReadInfo(infoData.FocusItemFlyweight, item.Base.Flyweight.PetEquip.StartLevel.Index.Value);
                        }

                        BaseEquip baseEquip = baseEquipSet.SingleItem;
                        baseEquip.gameObject.SetActive(true);

                        //비교 아이템
                        if (infoData.FocusComparedItem == null)
                        {
                                // Without a compared item, only the single panel is filled and the
                                // compared panel's active state is left as it was.
                                Setting(baseEquip, itemInfo, infoData.FocusItemFlyweight);
                                return;
                        }

                        //비교 아이템의 품목 정보
                        ItemInfo infoAnother = ReadInfo(infoData.FocusComparedItem.Base.Flyweight, infoData.FocusComparedItem.Base.Flyweight.PetEquip.StartLevel.Index.Value);

                        //양 방향으로 데이터 주입
                        itemInfo.NewCompare(infoAnother);
                        // The compared item is read at its own start level, and each info is then
                        // told about the other. Both links are made before either panel is filled,
                        // so the option rows on both sides can show the comparison.
                        infoAnother.NewCompare(itemInfo);

                        Setting(baseEquip, itemInfo, infoData.FocusItemFlyweight);

                        BaseEquip baseEquip2 = baseEquipSet.ComparedItem;
                        baseEquip2.gameObject.SetActive(true);
                        Setting(baseEquip2, infoAnother, infoData.FocusComparedItem.Base.Flyweight);
                }

                /// <summary>
                /// The multiple view uses table data at the start level only, with no owned item
                /// and no compared item. It also sets a close-button handler and moves the panel to
                /// local x -504 with y and z at zero.
                /// </summary>
                public static void MultipleBasePopupSetting(BaseEquipSet baseEquipSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
                {
                        baseEquipSet.gameObject.SetActive(true);

                        BaseEquip baseEquip = baseEquipSet.SingleItem;
                        baseEquip.gameObject.SetActive(true);

                        //테이블 기반 정보
                        ItemInfo itemInfo = ReadDummyInfo(infoData.MultipleItemFlyweight);

                        Setting(baseEquip, itemInfo, infoData.MultipleItemFlyweight);

                        baseEquipSet.BtnClose.Handler = new BtnClose();
                        baseEquipSet.transform.localPosition = new UnityEngine.Vector3(-504, 0.0f, 0.0f);
                        baseEquipSet.gameObject.transform.localPosition = new UnityEngine.Vector3(-504, 0.0f, 0.0f);
                }
        }

}
