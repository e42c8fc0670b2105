/*
 * Builds and fills the pet version of the item info popup from game tables, the player's pet deck
 * and an ItemInfo model. ReadInfo and ReadDummyInfo turn an owned pet item or a bare item table
 * entry into an ItemInfo, writing base, level and per-tier set options through Common.WriteOption
 * and WritePetSetOption. Each public Show method picks a popup layout with SetType and runs the
 * same sequence of private fillers: base info, expiry, option stats, set members, owned set tiers
 * and skills. Any price or expiry override follows, and the close button is pushed onto the
 * back-button stack. SetPopupOptionInfo empties StatList before adding rows, so the set and skill
 * fillers, which only append, must run after it. The popups belong to the single Field instance,
 * so each Show call rewrites what the previous one displayed.
 */
using UnityEngine;
using System.Collections.Generic;

using Swift.Infra.Clock;
using Swift.Infra.NFlyweight;
using ClientLogic.Table.NFlyweight;
using Logic.NFeature.NProperty.NBattler;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;

using EValueDataType = NGameObject.NObject.NField.NControl.NItemInfoPopup.EValueDataType;
using EDescriptionDataType = NGameObject.NObject.NField.NControl.NItemInfoPopup.EDescriptionDataType;

namespace NGameProcess.NField.NFunction.NUI.NItemInfoPopup
{
    /// <summary>
    /// Stateless helpers: every method works only on the ItemInfo and popup it is given, plus the
    /// static table and user state it reads.
    /// </summary>
    public static class PetInfo
    {
        /// <summary>
        /// Adds one popup row model per option type of the given Option to set-tier slot
        /// petSetOptionIndex of info, and returns the same info instance it was given. Integer,
        /// percent and permill types are all written whatever their value. Boolean types are
        /// written only when true. SetPopupSetPetOptionInfo later skips value rows whose
        /// CombineValue and ComparedValue are both zero. Both the key and the label lookup use the
        /// enum member name, so only names that are also OptionLabel codes can be displayed by that
        /// method.
        /// </summary>
        public static NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo WritePetSetOption(
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int petSetOptionIndex, Option option)
        {
            // The label table is fetched once and reused by all four loops, each of which searches
            // it by enum member name.
            Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
            foreach (EInteger optionType in System.Enum.GetValues(typeof(EInteger)))
            {
                // __MAX__ is skipped in every loop, so it never becomes a row.
                if (optionType.Equals(EInteger.__MAX__))
                    continue;

                // Read for every integer type; the row below is written whether or not the value
                // is zero.
                int value = option.GetInteger(optionType);

                // Searched by the enum name; whatever the search returns is handed to the row
                // unchanged.
                var labelFlyweight = optionLabelContainer.SearchCode(optionType.ToString());

                // Client-side pair of the item table entry, cast with as, so it is null when the
                // pair is another type. It does not depend on optionType, so every iteration
                // computes the same value.
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // 정렬순서 확인
                int sortKey = 0;
                // sortKey becomes the 1-based position, in PotentialOptionTree order, of the first
                // potential entry that has SortType Integer and a code that parses to optionType.
                // Example: entries A, B, C with only B matching give 2. With no match the loop
                // runs to the end and sortKey equals the entry count, here 3. With no Item it
                // stays 0.
                if (info.Item != null)
                {
                    foreach (var option_ in info.Item.Equip.PotentialOptionTree)
                    {
                        // Incremented before the checks, so a matching entry counts itself and
                        // every entry before it, matching or not.
                        ++sortKey;

                        short potentialIndex = option_.Key;
                        Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight =
                            Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(potentialIndex);
                        // Only Integer-sorted entries are parsed into EInteger. Enum.Parse throws
                        // ArgumentException for a code that is not an EInteger member name.
                        if ((Logic.NTable.NFlyweight.NItem.Option.Type.Integer) != optionFlyweight.SortType)
                            continue;

                        EInteger optionType_ =
                            (EInteger)System.Enum.Parse(typeof(EInteger), optionFlyweight.Code.Value);
                        if (optionType != optionType_)
                            continue;

                        // The first match ends the search and fixes sortKey at this entry's
                        // position.
                        break;
                    }
                }

                const EValueDataType AddType = EValueDataType.Integer;
                string optionIndex = optionType.ToString();
                // The row is keyed by the enum name, which SetPopupSetPetOptionInfo later matches
                // against OptionLabel codes through SearchPetSetOption.
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData addData = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData(optionIndex, flyweight, labelFlyweight, value, 0, 0, 0, AddType);
                addData.PotentialSortKey = sortKey;
                // Stored under petSetOptionIndex, which both readers set to the tier's set.Count,
                // so SetPopupSetPetOptionInfo can fetch the row with that same index.
                info.WritePetSetOption(petSetOptionIndex, addData);
            }

            // Percent options follow the same steps as the integer loop, but read percent values
            // and match only Percent-sorted potential entries.
            foreach (EPercent optionType in System.Enum.GetValues(typeof(EPercent)))
            {
                if (optionType.Equals(EPercent.__MAX__))
                    continue;

                // RawValue is stored as the row's integer without conversion and tagged with
                // EValueDataType.Percent below.
                int value = option.GetPercent(optionType).RawValue;

                var labelFlyweight = optionLabelContainer.SearchCode(optionType.ToString());

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // 정렬순서 확인
                int sortKey = 0;
                if (info.Item != null)
                {
                    foreach (var option_ in info.Item.Equip.PotentialOptionTree)
                    {
                        ++sortKey;

                        short potentialIndex = option_.Key;
                        Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight =
                            Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(potentialIndex);
                        // Matching only Percent-sorted entries means one potential entry can be
                        // the match in at most one of the three loops.
                        if (Logic.NTable.NFlyweight.NItem.Option.Type.Percent != optionFlyweight.SortType)
                            continue;

                        EPercent optionType_ =
                            (EPercent)System.Enum.Parse(typeof(EPercent), optionFlyweight.Code.Value);
                        if (optionType != optionType_)
                            continue;

                        break;
                    }
                }

                const EValueDataType AddType = EValueDataType.Percent;
                string optionIndex = optionType.ToString();
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData addData = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData(optionIndex, flyweight, labelFlyweight, value, 0, 0, 0, AddType);
                addData.PotentialSortKey = sortKey;
                info.WritePetSetOption(petSetOptionIndex, addData);
            }

            // Permill options are handled exactly like the percent loop but tagged Permill.
            foreach (EPermill optionType in System.Enum.GetValues(typeof(EPermill)))
            {
                if (optionType.Equals(EPermill.__MAX__))
                    continue;

                // Raw per-mille integer, stored without conversion.
                int value = option.GetPermill(optionType).RawValue;

                var labelFlyweight = optionLabelContainer.SearchCode(optionType.ToString());

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                
                // 정렬순서 확인
                int sortKey = 0;
                if (info.Item != null)
                {
                    foreach (var option_ in info.Item.Equip.PotentialOptionTree)
                    {
                        ++sortKey;

                        short potentialIndex = option_.Key;
                        Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight =
                            Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(potentialIndex);
                        // Only Permill-sorted entries are parsed as EPermill, so Enum.Parse here
                        // only sees codes of that sort type.
                        if (Logic.NTable.NFlyweight.NItem.Option.Type.Permill != optionFlyweight.SortType)
                            continue;

                        EPermill optionType_ =
                            (EPermill)System.Enum.Parse(typeof(EPermill), optionFlyweight.Code.Value);
                        if (optionType != optionType_)
                            continue;

                        break;
                    }
                }

                const EValueDataType AddType = EValueDataType.Permill;
                string optionIndex = optionType.ToString();
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData addData = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData(optionIndex, flyweight, labelFlyweight, value, 0, 0, 0, AddType);
                addData.PotentialSortKey = sortKey;
                info.WritePetSetOption(petSetOptionIndex, addData);
            }

            // Boolean options become text-only DescriptionData rows with no value and no sort key.
            foreach (EBoolean optionType in System.Enum.GetValues(typeof(EBoolean)))
            {
                if (optionType.Equals(EBoolean.__MAX__))
                    continue;

                bool value = option.GetBoolean(optionType);
                // False flags add nothing, so a tier lists only the switches it turns on.
                if (false == value)
                    continue;

                var labelFlyweight = optionLabelContainer.SearchCode(optionType.ToString());

                string optionIndex = optionType.ToString();
                // Keyed by the enum name like the value rows, so SearchPetSetOption finds it
                // through the same OptionLabel code.
                NGameObject.NObject.NField.NControl.NItemInfoPopup.DescriptionData addData = new NGameObject.NObject.NField.NControl.NItemInfoPopup.DescriptionData(optionIndex, EDescriptionDataType.NormalInfo);
                info.WritePetSetOption(petSetOptionIndex, addData);
            }

            // The same instance that was passed in, now holding this tier's rows.
            return info;
        }

        /// <summary>
        /// Writes the bind description to BindLabel. When Common.WriteDisposableBind reports
        /// success, it also appends one StatList row holding the returned name and count. The table
        /// entry falls back to the item's own base entry when info carries none. With neither
        /// entry, or without a BindLabel, nothing at all is written.
        /// </summary>
        private static void SetDisposableKarmaScissorsCountInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = info.Flyweight;
            // The fallback applies only when info has an Item but no table entry.
            if (flyweight == null && info.Item != null)
                flyweight = info.Item.Base.Flyweight;
            if (flyweight == null)
                return;

            // BindLabel is checked before any write, so a layout without it also gets no count
            // row.
            if (null == popup.BindLabel)
                return;

            // 귀속여부
            string bindDesc;
            // The text is replaced only on success. Otherwise the label keeps what it already
            // showed, which on a reused popup can be text from the previous item.
            if (true == Common.WriteBindOption(info.Item, flyweight, out bindDesc))
                popup.BindLabel.SetText(bindDesc);

            // 절단제거 남은값
            string itemName;
            int count;
            // On success the row shows itemName in its first content slot and count as a plain
            // decimal string in the second.
            if (true == Common.WriteDisposableBind(info.Item, flyweight, out itemName, out count)) {
                Vector2 vec = new Vector2(0, 30);
                // The count row goes into StatList. SetPopupOptionInfo calls RemoveAll on the
                // same list and then calls this again, so the row is kept after the stats step.
                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(vec),
                                                                          false);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item as NGameObject.NControl.NItemInfoPopup.StatListItem;

                ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                string label_1 = language.GetMessage("ItemInfoPopup_DisposableUnbindCount");
                // Only the first two content slots are filled, and the last flag is false, as for
                // the other plain rows that Common does not build.
                statItem.SetContents(itemName, count.ToString(), string.Empty, string.Empty, false);
                // Sorting right after the add places the new row among whatever rows the list
                // already holds.
                popup.StatList.Sort();
            }
        }

        /// <summary>
        /// Fills the popup header: name, icon, required level and class coloured against the
        /// player's own level and class, part type, bind text and grade visibility, then the
        /// disposable-bind row. It reads the client pair of info.Flyweight, so info must carry a
        /// table entry here, even though the scissors helper can fall back to the Item.
        /// </summary>
        private static void SetPopupBaseInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Cast with as, so the pair must be the client item entry for the name and icon
            // lookups below.
            var flyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // 아이템 이름
            string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
            popup.ItemName.SetText(name);

            // 아이템 아이콘
            popup.ItemIcon.SetSpriteCustomSize(
                flyweight.IconName, 2);

            // 착용 레벨
            int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // The requirement comes from the table entry, not the Item, so every copy of this pet
            // gets the same colour. Example: requirement 30 against player level 25 gives RED; a
            // requirement of 25 or lower gives YELLOW.
            int requiredLevel = flyweight.Logic.Pet.Level;
            // Strictly greater, so a player exactly at the required level gets the allowed colour.
            if (requiredLevel > playerLevel)
                popup.RequiredLevel.Content.SetColor(UIBase.ReferenceCollection.FontColor.RED);
            else
                popup.RequiredLevel.Content.SetColor(UIBase.ReferenceCollection.FontColor.YELLOW);

            popup.RequiredLevel.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_RequiredLevel_Label"), flyweight.Logic.Pet.Level.ToString());

            // 직업 정보
            string classLabel = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_RequiredClass_Label");
            // A pet with no class requirement is shown with the common-class text in the
            // permission colour.
            if (info.Flyweight.Pet.Class == null)
            {
                string commonClass = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfo_CommonClass");
                popup.RequiredClass.SetText(classLabel, commonClass);
                popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);
            }
            else
            {
                // The class name is itself a language code, resolved through SearchCode and Msg
                // rather than through GetMessage.
                var classFlyweight = info.Flyweight.Pet.Class.pair as ClientLogic.Table.NFlyweight.NCharacter.Class.BinaryFlyweight;
                string className = classFlyweight.ClassName;
                var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(className);
                string message = language.Msg.Value;

                // The pet's class entry is compared with the player's current job class; any other
                // class gets the no-permission colour.
                if (info.Flyweight.Pet.Class != Logic.Static.Entity.User.Property.Player.Job.Class) // 착용 불가능하다면.
                    popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_NONE_PERMISSION);
                else
                    popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);

                popup.RequiredClass.SetText(classLabel, message);
            }

            // 부위
            string partsTypeLabel = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_PartsType_Label");
            // The part type text is a fixed literal for every pet, not a table lookup.
            string partsTypeName = "펫";
            popup.PartsType.SetText(partsTypeLabel, partsTypeName);

            // 귀속여부
            string bindDesc;
            // Uses info.Flyweight directly, without the Item fallback. The scissors helper called
            // below writes this same label again when it can.
            if (true == Common.WriteBindOption(info.Item, info.Flyweight, out bindDesc))
                popup.BindLabel.SetText(bindDesc);

            // The grade display is hidden for every pet popup.
            popup.Grade.Obj.SetActive(false);

            // 절마가위 관련
            SetDisposableKarmaScissorsCountInfo(info, ref popup);
        }
        /// <summary>
        /// Shows the remaining time of a time-limited owned item and hides the label in every other
        /// case.
        /// </summary>
        private static void SetExpireRemainInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Hidden first, so every early return leaves it hidden instead of showing the previous
            // popup's text.
            popup.ExpireRemainTime.Disable();
            if (info.Item == null) // 도감같은경우 기간제 아이템의 남은시간을 표시하면 안된다
                return;

            string expireRemainDesc = "";
            // A false result keeps the label hidden. Only a true result turns it on with the
            // returned text.
            bool ret = Common.GetExpireRemainDesc(info.Item, out expireRemainDesc);
            if (ret == false)
                return;

            popup.ExpireRemainTime.Enable();
            popup.ExpireRemainTime.SetText(expireRemainDesc);
        }
        
        // 아이템팩 아이템 정보 표기
        private static void SetExpireRemainInfoByShopItem(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Same hide-then-show steps as SetExpireRemainInfo, but the time comes from a shop
            // list entry rather than an owned Item. A null entry leaves the label hidden.
            popup.ExpireRemainTime.Disable();
            if (shopItemFlyweight == null)
                return;

            string expireRemainDesc = "";
            bool ret = Common.GetExpireRemainDesc(shopItemFlyweight, out expireRemainDesc);
            if (false == ret)
                return;

            popup.ExpireRemainTime.Enable();
            popup.ExpireRemainTime.SetText(expireRemainDesc);
        }

        // 현질상점 아이템 정보 표기
        private static void SetExpireRemainInfoByShopItem(Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight,
            ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Store product variant of the same steps. Which overload runs is chosen at compile
            // time from the argument's declared type.
            popup.ExpireRemainTime.Disable();
            if (productListFlyweight == null)
                return;

            string expireRemainDesc = "";
            bool ret = Common.GetExpireRemainDesc(productListFlyweight, out expireRemainDesc);
            if (false == ret)
                return;

            popup.ExpireRemainTime.Enable();
            popup.ExpireRemainTime.SetText(expireRemainDesc);
        }

        // 착용중인 펫셋 수량
        private static void SetUserPetSetInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // For each set tier, appends a header row and that tier's option rows, coloured by how
            // many set members the player has equipped, then the extra set buffs. petCount is read
            // from the deck only when this exact table entry is equipped in a slot, so viewing a
            // pet that is not equipped treats the count as 0.
            UIBase.NComponent.CUIListNew statList = popup.StatList;
            bool bSetPet = false;
            // Every slot is scanned without breaking; slots without a petAgent are skipped.
            foreach (Logic.NFeature.NProperty.PetDeck.Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (slot.petAgent == null)
                    continue;

                // Matches only when the equipped item uses the same table entry as info. An
                // equipped pet from the same set but a different entry does not set bSetPet.
                if (info.Flyweight == slot.item.Base.Flyweight)
                {
                    if (info.Flyweight.Pet.DummyCode.Pet.PetSetOption != null)
                    {
                        bSetPet = true;
                    }
                }
            }

            int petCount = 0;
            if (bSetPet)
            {
                Logic.NFeature.NProperty.PetDeck.Set set = null;
                // SetTree is keyed by the set option entry itself; a missing key leaves petCount
                // at 0.
                if (Logic.Static.Entity.User.PetDeck.SetTree.TryGetValue(info.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set))
                    petCount = set.count;
            }

            // Tier headers always use setColor. disableSetColor starts with one tag and changes to
            // the other once the tier position reaches petCount.
            string setColor = "[59C546]";
            string disableSetColor = "[626262]";

            int setCount = 0;
            var PetSetOption = info.Flyweight.Pet.DummyCode.Pet.PetSetOption;
            if (PetSetOption != null)
            {
                foreach (var kv in PetSetOption.CountTree)
                {
                    var set = kv.Value;

                    // Checked before setCount++, so the first petCount tiers keep the starting tag
                    // and later ones switch. Example: petCount 2 with three tiers gives start,
                    // start, switched; petCount 0 switches from the first tier on. Nothing in the
                    // loop switches it back.
                    if (setCount >= petCount)
                    {
                        disableSetColor = "[C8C8C8]";
                    }
                    setCount++;


                    // setCount is the tier's 1-based position in CountTree, not its set.Count key.
                    // The header is that number followed by a fixed suffix, prefixed with
                    // setColor.
                    string msg = setColor + (setCount).ToString() + "세트 효과";
                    UIBase.NObject.NList.UIListItem item = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
                    NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
                    statItem.SetContents(msg, string.Empty, string.Empty, string.Empty, true);

                    // set.Count is the index WritePetSetOption used in ReadInfo and ReadDummyInfo,
                    // so this fetches the rows stored for this tier.
                    SetPopupSetPetOptionInfo(info, ref popup, set.Count, disableSetColor);
                }

                // 추가 옵션 표시한다.
                if (petCount >= 3)
                {
                    disableSetColor = "[626262]";
                }
                else
                {
                    disableSetColor = "[C8C8C8]";
                }
                // The extra buffs use the starting tag when petCount is 3 or more and the other
                // tag below that, whatever the number of tiers. Example: petCount 2 gives the
                // other tag.
                SetPopupSetPetOptionInfo_AddOpt(info, ref popup, disableSetColor);
            }

            statList.Sort();
        }

        // 펫 세트 정보
        private static void SetPetSetInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Pets outside a set get nothing. Otherwise three rows are appended: a divider, the
            // set name, and one row holding prepared name labels for the members.
            if (info.Flyweight.Pet.DummyCode.Pet.PetSetOption == null)
                return;

            // 그룹핑 그어주기
            UIBase.NComponent.CUIListNew statList = popup.StatList;
            UIBase.NObject.NList.UIListItem item = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
            NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
            statItem.DrawLine();

            // 상세명칭
            string labelName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(info.Flyweight.Pet.DummyCode.Pet.PetSetOption.SetNameCode);
            // The set name comes from the language table through SetNameCode and is prefixed with
            // a colour tag; the separator label's own colour is set to white first.
            UIBase.NObject.NList.UIListItem item_2 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
            NGameObject.NControl.NItemInfoPopup.StatListItem statItem_2 = item_2.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
            statItem_2.SeparatorLabel.SetColor(Color.white);
            statItem_2.SetContentsSeparatorSet("[06B200]" + labelName);

            // 구성펫 (여러개이므로.)
            UIBase.NObject.NList.UIListItem item_3 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
            NGameObject.NControl.NItemInfoPopup.StatListItem statItem_3 = item_3.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
            // A single row holds every member name, in paired disabled and enabled label lists
            // indexed by member position.
            statItem_3.EnableSetPetObject();

            // Iterated in tree order, so label slot N shows the Nth member of SetPetTree.
            var tree = info.Flyweight.Pet.DummyCode.Pet.PetSetOption.SetPetTree;
            int index = 0;
            foreach (KeyValuePair<int, Logic.NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight.DummyData> data in tree)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyBinaryFlyweight = data.Value.DummyBinaryFlyweight;

                bool equipped = false;
                // 장착중인지 확인.
                foreach (Logic.NFeature.NProperty.PetDeck.Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
                {
                    if (slot.petAgent == null)
                        continue;

                    // A member counts as equipped when any occupied slot holds an item whose pet
                    // dummy entry is this member's entry. The first hit ends the scan.
                    if (dummyBinaryFlyweight == slot.item.Base.Flyweight.Pet.DummyCode)
                    {
                        equipped = true;
                        break;
                    }
                }

                // Member names come from the client pair of the dummy entry, not from an item
                // table entry.
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight = dummyBinaryFlyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string labelName_2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);

                // Members beyond the length of either label list are not shown; the loop stops
                // rather than index past the end. Example: 5 members and 4 label slots show the
                // first 4.
                if (index >= statItem_3.TextSetPetNameDisableList.Count || index >= statItem_3.TextSetPetNameEnableList.Count)
                    break;                

                // Both labels get the same text and exactly one of them is active, so equipped
                // state is shown only by which of the two is visible.
                statItem_3.TextSetPetNameDisableList[index].gameObject.SetActive(!equipped);
                statItem_3.TextSetPetNameDisableList[index].SetText(labelName_2);
                statItem_3.TextSetPetNameEnableList[index].gameObject.SetActive(equipped);
                statItem_3.TextSetPetNameEnableList[index].SetText(labelName_2);

                ++index;
            }

            statList.Sort();
        }

        /// <summary>
        /// Appends a divider, a fixed heading, then one fixed-text row for each feature the pet's
        /// dummy entry enables. The features are Type equal to "Routing", AutoHpPotion,
        /// AutoMpPotion, Function.Buff and Function.BuffPotion. The divider and heading are added
        /// even when no feature row follows.
        /// </summary>
        private static void SetPopupSkillInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // 그룹핑 그어주기
            UIBase.NComponent.CUIListNew statList = popup.StatList;
            UIBase.NObject.NList.UIListItem item = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
            NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
            statItem.DrawLine();

            // 스킬 라벨
            UIBase.NObject.NList.UIListItem item_2 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
            NGameObject.NControl.NItemInfoPopup.StatListItem statItem_2 = item_2.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
            statItem_2.SetContentsSeparatorSet("펫 스킬");

            // 탐색 및 줍기
            if (info.Flyweight.Pet.DummyCode.Pet.Type == "Routing")
            {
                // The Type comparison is exact and case-sensitive; any other Type value adds no
                // row.
                UIBase.NObject.NList.UIListItem item_3 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem_3 = item_3.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
                statItem_3.SetContents("아이템 줍기", string.Empty, string.Empty, string.Empty, false);
            }

            // HP포션 
            if (info.Flyweight.Pet.DummyCode.Pet.AutoHpPotion)
            {
                UIBase.NObject.NList.UIListItem item_3 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem_3 = item_3.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
                statItem_3.SetContents("HP물약 자동소비", string.Empty, string.Empty, string.Empty, false);
            }

            // MP포션 
            if (info.Flyweight.Pet.DummyCode.Pet.AutoMpPotion)
            {
                UIBase.NObject.NList.UIListItem item_3 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem_3 = item_3.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
                statItem_3.SetContents("MP물약 자동소비", string.Empty, string.Empty, string.Empty, false);
            }

            // 버프 
            if (info.Flyweight.Pet.DummyCode.Pet.Function.Buff)
            {
                UIBase.NObject.NList.UIListItem item_3 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem_3 = item_3.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
                statItem_3.SetContents("펫 버프 자동 스킬", string.Empty, string.Empty, string.Empty, false);
            }

            // 버프 포션
            if (info.Flyweight.Pet.DummyCode.Pet.Function.BuffPotion)
            {
                UIBase.NObject.NList.UIListItem item_3 = statList.Add(new UIBase.NComponent.NList.ListItem(new Vector2(0, 30)), true);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem_3 = item_3.GetComponent<NGameObject.NControl.NItemInfoPopup.StatListItem>();
                statItem_3.SetContents("버프 포션 자동 소비", string.Empty, string.Empty, string.Empty, false);
            }

            // The rows are sorted once after all feature rows are appended, like the other
            // fillers.
            statList.Sort();
        }

        /// <summary>
        /// Rebuilds StatList with one row per option label for which info holds data. Because it
        /// clears the list first, it must run before SetPetSetInfo, SetUserPetSetInfo and
        /// SetPopupSkillInfo, whose rows would otherwise be erased.
        /// </summary>
        private static void SetPopupOptionInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup)
        {
            // Also drops the previous item's rows, since the popup object is reused between calls.
            popup.StatList.RemoveAll();

            // 절마가위 관련
            SetDisposableKarmaScissorsCountInfo(info, ref popup);

            // Rows are built in OptionLabel container order before sorting, and only codes present
            // in that container can produce a row.
            Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> c = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
            var iter = c.GetEnumerator();
            while (iter.MoveNext())
            {
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabel = iter.Current as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
                NGameObject.NObject.NField.NControl.NItemInfoPopup.IData data;
                // Codes for which info holds no data are skipped.
                if (false == info.Search(optionLabel.Code.Value, out data))
                    continue;

                // Value rows are hidden only when CombineValue and ComparedValue are both zero, so
                // a zero own value is still shown when ComparedValue is non-zero. Other data types
                // are always shown.
                if (NGameObject.NObject.NField.NControl.NItemInfoPopup.EDataType.Value == data.Type)
                {
                    var valueData = data as NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData;
                    if (0 == valueData.CombineValue && 0 == valueData.ComparedValue)
                        continue;
                }

                Vector2 vec = new Vector2(0, 30);
                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(vec),
                                                                          false);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item as NGameObject.NControl.NItemInfoPopup.StatListItem;

                // info.IsCompared is passed through for the compared display. The false flag and
                // empty colour here differ from the true flag and tier colour that
                // SetPopupSetPetOptionInfo passes.
                Common.SetStatListItem(statItem, optionLabel.Label.Value, data, info.IsCompared, false, string.Empty);
            }

            popup.StatList.Sort();
        }

        /// <summary>
        /// Appends the option rows stored for one set tier, found by petSetOptionIndex, using the
        /// same skip rule as SetPopupOptionInfo. It does not clear the list, so rows from every
        /// tier end up together in StatList.
        /// </summary>
        private static void SetPopupSetPetOptionInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup, int petSetOptionIndex, string color)
        {
            Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> c = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
            var iter = c.GetEnumerator();
            while (iter.MoveNext())
            {
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabel = iter.Current as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
                NGameObject.NObject.NField.NControl.NItemInfoPopup.IData data;
                if (false == info.SearchPetSetOption(petSetOptionIndex, optionLabel.Code.Value, out data))
                    continue;

                if (NGameObject.NObject.NField.NControl.NItemInfoPopup.EDataType.Value == data.Type)
                {
                    var valueData = data as NGameObject.NObject.NField.NControl.NItemInfoPopup.ValueData;
                    if (0 == valueData.CombineValue && 0 == valueData.ComparedValue)
                        continue;
                }

                Vector2 vec = new Vector2(0, 30);
                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(vec),
                                                                          false);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item as NGameObject.NControl.NItemInfoPopup.StatListItem;

                // The colour tag is put in front of the label text and also passed on, so the
                // whole row takes the tier's colour.
                Common.SetStatListItem(statItem, color + optionLabel.Label.Value, data, info.IsCompared, true, color);
            }

            popup.StatList.Sort();
        }

        /// <summary>
        /// Adds the extra set buff rows of the CountTree entry whose key equals the number of
        /// entries. The caller only runs it after checking that PetSetOption is not null.
        /// </summary>
        private static void SetPopupSetPetOptionInfo_AddOpt(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, ref NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup, string color)
        {
            Logic.NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight.Set set = null;
            // Example: keys 1, 2, 3 give Count 3 and look up key 3, the last tier. Keys 2, 3, 4
            // also look up key 3. A missing key leaves set null and returns without adding rows.
            int curIndex = info.Flyweight.Pet.DummyCode.Pet.PetSetOption.CountTree.Count;
            info.Flyweight.Pet.DummyCode.Pet.PetSetOption.CountTree.TryGetValue(curIndex, out set);

            if (set == null)
                return;

            // Each buff flag that is set adds one label-only row: the colour tag followed by a
            // fixed text.
            if (set.UseSetBuff)
            {
                Vector2 vec = new Vector2(0, 30);
                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(vec),
                                                                          false);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item as NGameObject.NControl.NItemInfoPopup.StatListItem;

                Common.SetStatListItemOnlyLabel(statItem, color + "버프 자동 발동 추가");
            }

            if (set.UseFeverBuff)
            {
                Vector2 vec = new Vector2(0, 30);
                UIBase.NObject.NList.UIListItem item = popup.StatList.Add(new UIBase.NComponent.NList.ListItem(vec),
                                                                          false);
                NGameObject.NControl.NItemInfoPopup.StatListItem statItem = item as NGameObject.NControl.NItemInfoPopup.StatListItem;

                Common.SetStatListItemOnlyLabel(statItem, color + "피버버프 자동 발동");
            }

            popup.StatList.Sort();
        }

        /// <summary>
        /// Builds the ItemInfo for an owned pet item. Base options come from the pet table entry
        /// and level options from the item's current PetLevel, and each set tier gets its own
        /// option group.
        /// </summary>
        public static NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo ReadInfo(Logic.NFeature.Item item, int count)
        {
            // count is stored in the info; every Show method in this class passes 1.
            var info = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo(item.Base.Flyweight, count);
            var itemFlyweight = item.Base.Flyweight;
            
            // 등급에 따른 옵션 표기
            Option baseOption = new Option();
            // Each Option is initialised before anything is appended, the same way for all four
            // groups.
            baseOption.Init();
            
            // 기본 옵션 추가
            baseOption.Append(itemFlyweight.Pet.Option);

            Option increaseOption = new Option();
            increaseOption.Init();

            // 레벨업으로 오른 옵션 추가
            if (null != item.Pet.PetLevel)
            {
                // Without a PetLevel, the level group stays as it was just initialised.
                increaseOption.Append(item.Pet.PetLevel.Option);
            }

            // 잠재능력 옵션 추가
            Option potentialOption = new Option();
            // The potential and recipe groups are passed to WriteOption without anything appended
            // to them.
            potentialOption.Init();

            // 옵션중 특성옵션
            Option recipeOption = new Option();
            recipeOption.Init();
            System.Collections.Generic.Dictionary<short, int> potentialTree = new Dictionary<short, int>();

            // Writes the main option groups first; the set tiers go into separate per-tier slots
            // below.
            Common.WriteOption(info, baseOption, increaseOption, potentialOption, recipeOption);

            if (itemFlyweight.Pet.DummyCode.Pet.PetSetOption != null)
            {
                foreach(var data in itemFlyweight.Pet.DummyCode.Pet.PetSetOption.CountTree)
                {
                    var set = data.Value;

                    // A new Option per tier keeps each tier's values separate from the others.
                    var option = new Option();
                    option.Init();
                    option.Append(set.Option);
                    // Keyed by set.Count, which SetUserPetSetInfo later passes back to read this
                    // tier.
                    WritePetSetOption(info, set.Count, option);
                }
            }
            return info;
        }
        
        /// <summary>
        /// Builds an ItemInfo from a table entry alone with count 0. Level options come from the
        /// entry's StartLevel instead of an item's current level, and set tiers are written as in
        /// ReadInfo.
        /// </summary>
        public static NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo ReadDummyInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            var info = new NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo(flyweight, 0);

            // 등급에 따른 옵션 표기
            Option baseOption = new Option();
            baseOption.Init();

            // 기본 옵션 추가
            baseOption.Append(flyweight.Pet.Option);

            // 레벨0 기준 옵션 추가
            var increaseOption = new Option();
            increaseOption.Init();

            // StartLevel's index is looked up in the PetLevel table; when the search gives null,
            // no level options are added.
            var level0flyweight = Logic.NTable.NFlyweight.NItem.PetLevel.Static.Instance.Container.SearchIndex(flyweight.Pet.StartLevel.Index.Value);
            if (level0flyweight != null)
            {
                increaseOption.Append(level0flyweight.Option);
            }
            // 잠재능력 옵션 추가
            Option potentialOption = new Option();
            potentialOption.Init();

            // 옵션중 특성옵션
            Option recipeOption = new Option();
            recipeOption.Init();
            System.Collections.Generic.Dictionary<short, int> potentialTree = new Dictionary<short, int>();

            Common.WriteOption(info, baseOption, increaseOption, potentialOption, recipeOption);

            // 펫 세트 옵션
            if (flyweight.Pet.DummyCode.Pet.PetSetOption != null)
            {
                // Each tier gets its own fresh Option and is stored under its set.Count, as in
                // ReadInfo.
                foreach (var data in flyweight.Pet.DummyCode.Pet.PetSetOption.CountTree)
                {
                    var set = data.Value;

                    var count = set.Count;
                    var option = new Option();
                    option.Init();
                    option.Append(set.Option);
                    WritePetSetOption(info, count, option);
                }
            }

            return info;
        }

        /// <summary>
        /// Shows an owned pet in the single-item layout. A bag item gets equip enabled and unequip
        /// disabled; anything else gets the reverse. Equip is then turned off for an expired
        /// fixed-end period.
        /// </summary>
        public static void ShowInfo(Logic.NFeature.Item item, bool isBagItem)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.ItemInfoPopup field = objectField.ItemInfoPopup.Control;

            if (isBagItem)
            {
                field.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetSingleItem);
                field.PetPopupSet.EquipButton.Enable();
                field.PetPopupSet.UnEquipButton.Disable();
            }
            else
            {
                field.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipedItem);
                field.PetPopupSet.EquipButton.Disable();
                field.PetPopupSet.UnEquipButton.Enable();
            }

            // A fresh info is built on every call, so nothing carries over from the previous popup
            // except the popup objects themselves.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = ReadInfo(item, 1);
            
            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);
            SetExpireRemainInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            SetUserPetSetInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            // 스킬.
            SetPopupSkillInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);
            
            // Forces the expiry label on after SetExpireRemainInfo. The boolean result is ignored,
            // so the label shows whatever the call left in expireRemainDesc, starting from the
            // empty string.
            string expireRemainDesc = "";
            Common.GetExpireRemainDesc(item, out expireRemainDesc);
            field.PetPopupSet.SingleItemInfoPopup.ExpireRemainTime.gameObject.SetActive(true);
            field.PetPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(expireRemainDesc);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(field.PetPopupSet.CloseButton);

            // 기간제 아이템의 경우 장착버튼을 제어한다
            Logic.NFeature.NItem.Period period = item.Period;
            // Only non-infinite periods with TermDate 0 are checked. Equip is then turned off when
            // EndTime is before the server time converted with LocalTime. Example: TermDate 0 and
            // an EndTime before the current server time disables it; a non-zero TermDate never
            // does here.
            if (period.IsInfinite == false)
            {
                System.DateTime curTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (period.TermDate == 0 && period.EndTime < curTime)
                    field.PetPopupSet.EquipButton.SetState(false, true);
            }
        }
        
        /// <summary>
        /// Shows a bag pet beside a compared pet in the compare layout. Both infos are read, linked
        /// to each other, then filled into the single and compared popups with the same filler
        /// sequence, each with its own forced expiry text.
        /// </summary>
        public static void ShowBagItemComparedInfo(Logic.NFeature.Item item, Logic.NFeature.Item compareItem)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            // Both items are kept on the popup object itself, in addition to the infos built
            // below.
            objectField.ItemInfoPopup.PetFocusItem = item;
            objectField.ItemInfoPopup.PetComparedItem = compareItem;

            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetCompareItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup_1 = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup_2 = objectField.ItemInfoPopup.Control.PetPopupSet.ComparedItemInfoPopup;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info_1 = ReadInfo(item, 1);
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info_2 = ReadInfo(compareItem, 1);
            // Linked both ways before any filling, so both popups already have compare data when
            // SetPopupOptionInfo reads IsCompared.
            info_1.NewCompare(info_2);
            info_2.NewCompare(info_1);

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info_1, ref popup_1);
            SetExpireRemainInfo(info_1, ref popup_1);

            // 스탯 정보
            SetPopupOptionInfo(info_1, ref popup_1);

            // 펫 세트 정보
            SetPetSetInfo(info_1, ref popup_1);

            // 착용 세트 보기.
            SetUserPetSetInfo(info_1, ref popup_1);

            // 스킬 표시
            SetPopupSkillInfo(info_1, ref popup_1);

            string expireRemainDesc_1 = "";
            Common.GetExpireRemainDesc(item, out expireRemainDesc_1);
            objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.ExpireRemainTime.gameObject.SetActive(true);
            objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(expireRemainDesc_1);

            SetPopupBaseInfo(info_2, ref popup_2);
            SetExpireRemainInfo(info_2, ref popup_2);

            // 스탯 정보
            SetPopupOptionInfo(info_2, ref popup_2);

            // 펫 세트 정보
            SetPetSetInfo(info_2, ref popup_2);

            // 착용 세트 보기.
            SetUserPetSetInfo(info_2, ref popup_2);

            // 스킬 표시
            SetPopupSkillInfo(info_2, ref popup_2);

            string expireRemainDesc_2 = "";
            Common.GetExpireRemainDesc(compareItem, out expireRemainDesc_2);
            objectField.ItemInfoPopup.Control.PetPopupSet.ComparedItemInfoPopup.ExpireRemainTime.gameObject.SetActive(true);
            objectField.ItemInfoPopup.Control.PetPopupSet.ComparedItemInfoPopup.ExpireRemainTime.SetText(expireRemainDesc_2);
            
            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);

            // 기간제 아이템의 경우 장착버튼을 제어한다
            Logic.NFeature.NItem.Period period = item.Period;
            // Only the focus item's period can turn off equip; the compared item's period is not
            // checked.
            if (period.IsInfinite == false)
            {
                System.DateTime curTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (period.TermDate == 0 && period.EndTime < curTime)
                    objectField.ItemInfoPopup.Control.PetPopupSet.EquipButton.SetState(false, true);
            }
        }
        
        /// <summary>
        /// Shows a pet from its table entry alone in the single-item layout, with no expiry
        /// override and no period check.
        /// </summary>
        public static void ShowInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.ItemInfoPopup field = objectField.ItemInfoPopup.Control;
            field.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetSingleItem);

            // ReadDummyInfo gives count 0 and StartLevel options instead of an item's current
            // level.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = ReadDummyInfo(flyweight);

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            SetExpireRemainInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            SetUserPetSetInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);

            // 스킬.
            SetPopupSkillInfo(info, ref field.PetPopupSet.SingleItemInfoPopup);
            
            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(field.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Shop buy layout: the pet sections are filled from a prepared info, then the price goes
        /// to ItemShopPrice.
        /// </summary>
        public static void ShowItemShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetItemShopBuySingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            // The price is set after the fillers, on the single popup that they filled.
            objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.ItemShopPrice.SetText(price);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Shop sell layout, filled exactly like the buy layout but with its own SetType value.
        /// </summary>
        public static void ShowItemShopSellItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetItemShopSellSingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.ItemShopPrice.SetText(price);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Gold leaf shop purchase shown side by side with comparedInfo. The price is tinted when
        /// the bag's GoldLeaf is lower than the price.
        /// </summary>
        public static void ShowGoldLeafShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo comparedInfo, int price)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetGoldLeafShopBuySingItem);
            // Only the compared info's Item is recorded on the popup object; the focus info's is
            // not.
            objectField.ItemInfoPopup.FocusComparedItem = comparedInfo.Item;

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup_1 = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup_2 = objectField.ItemInfoPopup.Control.PetPopupSet.ComparedItemInfoPopup;
            
            // 아제리아상점에서는 장착중 아이템과의 비교를 항상 포함한다            
            info.NewCompare(comparedInfo);
            comparedInfo.NewCompare(info);

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup_1);
            SetExpireRemainInfo(info, ref popup_1);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup_1);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup_1);

            SetUserPetSetInfo(info, ref popup_1);

            // 스킬.
            SetPopupSkillInfo(info, ref popup_1);

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(comparedInfo, ref popup_2);
            SetExpireRemainInfo(comparedInfo, ref popup_2);

            // 스탯 정보
            SetPopupOptionInfo(comparedInfo, ref popup_2);

            // 펫 세트 정보
            SetPetSetInfo(comparedInfo, ref popup_2);

            SetUserPetSetInfo(comparedInfo, ref popup_2);
            // 스킬.
            SetPopupSkillInfo(comparedInfo, ref popup_2);

            string priceString = price.ToString();
            long myBagMoney = Logic.Static.Entity.User.Bag.GoldLeaf;
            // Strictly less, so GoldLeaf equal to the price shows it without the tag. Both
            // branches replace the initial ToString result and use n0, which adds group separators
            // by the current culture; for example 12500 becomes 12,500 under en-US.
            if (myBagMoney < price)
                priceString = string.Format("[FF0000]{0:n0}", price);
            else
                priceString = string.Format("{0:n0}", price);

            objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.SetText(priceString);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Single-popup gold leaf purchase with the same price formatting but no comparison.
        /// </summary>
        public static void ShowGoldLeafShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetGoldLeafShopBuy);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            string priceString = price.ToString();
            long myBagMoney = Logic.Static.Entity.User.Bag.GoldLeaf;
            if (myBagMoney < price)
                priceString = string.Format("[FF0000]{0:n0}", price);
            else
                priceString = string.Format("{0:n0}", price);

            objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.SetText(priceString);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Equipped-style single view for an info the caller has already built.
        /// </summary>
        public static void ShowSuitItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);
            
            // Here the layout type is set after the popup is filled, the reverse of the shop
            // methods, which set it first.
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEquipedItem);
            
            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Storage view. The separate Item argument supplies the forced expiry text, independently
        /// of info.
        /// </summary>
        public static void ShowStorageItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, Logic.NFeature.Item item)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            // As in ShowInfo, the result is ignored and the label is shown with whatever text the
            // call produced.
            string expireRemainDesc = "";
            Common.GetExpireRemainDesc(item, out expireRemainDesc);
            popup.ExpireRemainTime.gameObject.SetActive(true);
            popup.ExpireRemainTime.SetText(expireRemainDesc);

            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetStorageItem);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }

        /// <summary>
        /// Storage bag view: same sequence, then the PetStorageBagItem layout; no expiry override.
        /// </summary>
        public static void ShowStorageBagItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);
            
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetStorageBagItem);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Auction sell view: same sequence, then the PetAuctionSellItem layout.
        /// </summary>
        public static void ShowAuctionSellItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;
            
            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);
            
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetAuctionSellItem);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Auction purchase view. price is a long and is checked against the bag's Money.
        /// </summary>
        public static void ShowAuctionBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, long price)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);
            
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetAuctionBuyItem);

            popup.AuctionPrice.SetText(price);
            // Example: Money 1000 and price 1500 give -500, shown red; Money exactly equal to the
            // price gives 0 and the other colour.
            long remainMoney = Logic.Static.Entity.User.Bag.Money - price;
            if (0 > remainMoney)
                popup.AuctionPrice.SetColor(Color.red);
            else
                popup.AuctionPrice.SetColor(new Color(0.9f, 0.5f, 0));

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Event coin shop purchase from a shop list entry. The price is shown as one icon and
        /// count per coin item, in the prepared price layout that matches the number of coin kinds.
        /// </summary>
        public static void ShowEventCoinShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEventCoinShopBuySingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            int iCount = shopItemFlyweight.CoinItems.Count;
            // iCount picks EventCoinShopPriceSet[iCount - 1]; for example, two coin kinds use
            // index 1. Zero coin kinds, or more kinds than there are layouts, show no price at
            // all.
            if (0 < iCount && iCount <= objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.EventCoinShopPriceSet.Length)
            {
                var PriceSet = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.EventCoinShopPriceSet[iCount - 1];
                PriceSet.gameObject.SetActive(true);
                // Icons and texts are paired with the coin items by position, so the chosen layout
                // needs at least iCount of each.
                UIBase.NComponent.CUIItemIcon[] IconList = PriceSet.GetComponentsInChildren<UIBase.NComponent.CUIItemIcon>();
                UIBase.NComponent.CUIText[] TextList = PriceSet.GetComponentsInChildren<UIBase.NComponent.CUIText>();
                int i = 0;
                foreach (var eventCoinFlyweight in shopItemFlyweight.CoinItems)
                {
                    var itemFlyweight = eventCoinFlyweight.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    // The coin icon uses custom size 1.3, whereas the pet's own icon in
                    // SetPopupBaseInfo uses 2.
                    IconList[i].SetSpriteCustomSize(itemFlyweight.IconName, 1.3f);

                    // Each coin's count is shown as a plain decimal string with no group
                    // separators.
                    string sPrice = eventCoinFlyweight.Count.Value.ToString();
                    TextList[i].SetText(sPrice);
                    i++;
                }
            }

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Same as the shop list overload, but the coin items come from a store product entry.
        /// </summary>
        public static void ShowEventCoinShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEventCoinShopBuySingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            // Same layout choice as the other overload: index iCount - 1, and only when 1 <=
            // iCount <= EventCoinShopPriceSet.Length.
            int iCount = productListFlyweight.CoinItems.Count;
            if (0 < iCount && iCount <= objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.EventCoinShopPriceSet.Length)
            {
                var PriceSet = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup.EventCoinShopPriceSet[iCount - 1];
                PriceSet.gameObject.SetActive(true);
                UIBase.NComponent.CUIItemIcon[] IconList = PriceSet.GetComponentsInChildren<UIBase.NComponent.CUIItemIcon>();
                UIBase.NComponent.CUIText[] TextList = PriceSet.GetComponentsInChildren<UIBase.NComponent.CUIText>();
                int i = 0;
                foreach (var eventCoinFlyweight in productListFlyweight.CoinItems)
                {
                    var itemFlyweight = eventCoinFlyweight.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    IconList[i].SetSpriteCustomSize(itemFlyweight.IconName, 1.3f);

                    string sPrice = eventCoinFlyweight.Count.Value.ToString();
                    TextList[i].SetText(sPrice);
                    i++;
                }
            }

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
        
        /// <summary>
        /// Event coin sell layout; it fills only the pet sections before pushing the close button.
        /// </summary>
        public static void ShowEventCoinShopSellItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetEventCoinShopSellSingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfo(info, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);
            
            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }

        // 더미펫 정보 표기, 만료시간 정보 추가
        public static void ShowDummyMureungShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            // Uses the shop item-buy layout, but the expiry comes from the shop list entry through
            // SetExpireRemainInfoByShopItem rather than from the info's Item.
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetItemShopBuySingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfoByShopItem(shopItemFlyweight, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);

            SetUserPetSetInfo(info, ref popup);
            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            // The price is written to MureungPrice of the single popup reached through
            // PetEquipPopup.
            objectField.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.MureungPrice.SetText(price);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }

        // 더미펫 정보 표기, 만료시간 정보 추가
        public static void ShowDummyMureungShopBuyItemInfo(NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info, int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            // Store product variant: the same steps, with the expiry taken from the product entry.
            var objectField = NGameObject.NObject.Static.Instance.Field;
            objectField.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.PetItemShopBuySingItem);

            NGameObject.NControl.NItemInfoPopup.EquipInfoPopup popup = objectField.ItemInfoPopup.Control.PetPopupSet.SingleItemInfoPopup;

            // 베이스 아이템 정보 표기
            SetPopupBaseInfo(info, ref popup);
            SetExpireRemainInfoByShopItem(productListFlyweight, ref popup);

            // 스탯 정보
            SetPopupOptionInfo(info, ref popup);

            // 펫 세트 정보
            SetPetSetInfo(info, ref popup);
            SetUserPetSetInfo(info, ref popup);

            // 스킬.
            SetPopupSkillInfo(info, ref popup);

            // As in the other overload, the price goes through PetEquipPopup rather than
            // PetPopupSet.
            objectField.ItemInfoPopup.Control.PetEquipPopup.SingleItemInfoPopup.MureungPrice.SetText(price);

            // ui stack에 등록.
            NGameObject.NControl.StackBackButton.Push(objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton);
        }
    }

}
