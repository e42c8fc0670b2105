/*
 * Fills an equipment item's info popup: it turns either table data or a live item into an
 * ItemInfo, then runs a fixed chain of writers that set header widgets and append rows to the
 * popup's stat list. BasePopupSetting picks ReadDummyInfo or ReadInfo, and when a compared item is
 * present it links the two infos to each other with NewCompare before either side is drawn.
 * Setting empties StatList and then calls the writers in order, and most of them re-sort the list
 * after adding rows. The set-item writer also fills a separate SetItemPopup, whose item rows are
 * deduplicated by display name through its NameTree. Player level, job and currently worn set
 * pieces are read from the shared user entity while rows are built.
 */
using System;
using NGameObject.NControl.NItemInfoPopup;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using SetItemPopup = NGameObject.NControl.NItemInfoPopupNew.NCommon.SetItemPopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
    public static class EquipInfo
    {
        /// <summary>
        /// Expands one set bonus tier into display rows. A fresh Option is filled from this tier's
        /// table row only. The code then walks every declared member of four option enums (integer,
        /// percent, permill, boolean) and adds one SetStatListItem row for each value that is
        /// nonzero or true and has a label entry. Rows appear grouped by kind in enum declaration
        /// order, are added to InfoList without sorting, and all carry the same isEnable flag for
        /// the tier.
        /// </summary>
        private static void WriteSetItemOption(Logic.NTable.NSubFlyweight.Option optionFlyweight, bool isEnable, ref SetItemPopup setItemPopup)
        {
            Logic.NFeature.NProperty.NBattler.Option option = new Logic.NFeature.NProperty.NBattler.Option();
            // Init runs before Append on a new object, so the rows below reflect this tier's
            // options and nothing from other tiers.
            option.Init();

            option.Append(optionFlyweight);

            var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            foreach (Logic.NTable.NSubFlyweight.Option.Type.EInteger key in
                Enum.GetValues(typeof (Logic.NTable.NSubFlyweight.Option.Type.EInteger)))
            {
                // __MAX__ is passed over; every other declared member of the enum is read.
                if (key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EInteger.__MAX__))
                {
                    continue;
                }

                int optionValue = option.GetInteger(key);
                // Options this tier does not set read as 0 and produce no row.
                if (optionValue == 0)
                {
                    continue;
                }

                // The label is found by the enum member's name as a string code, so an option
                // whose member name has no matching code in the label table is skipped without a
                // row.
                var optionLabel = container.SearchCode(key.ToString());
                if (optionLabel == null)
                {
                    continue;
                }

                // The label's UINumberFormat value must implement IStrategy, because
                // GetConvertValue is called on the result of this cast without a null check.
                var strategy = optionLabel.UINumberFormat.Value as NStrategy.NOptionLabel.IStrategy;

                string labelValue = optionLabel.Label.Value;
                string optionValueString = strategy.GetConvertValue(key, optionValue);

                // The list's item must be a SetStatListItem for the cast below to give a usable
                // row.
                var listItem = setItemPopup.InfoList.Add(new ListItem(), false);
                var setStatItem = listItem as SetStatListItem;

                // Row text is the label, a spaced colon and the converted value; a label "Attack"
                // with converted value "120" gives "Attack : 120".
                setStatItem.SetInfoType(labelValue + " : " + optionValueString, isEnable);
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EPercent key in
                Enum.GetValues(typeof (Logic.NTable.NSubFlyweight.Option.Type.EPercent)))
            {
                if (key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EPercent.__MAX__))
                {
                    continue;
                }

                // Percent options are read through RawValue, the stored integer, and the strategy
                // turns that into display text.
                int optionValue = option.GetPercent(key).RawValue;
                if (optionValue == 0)
                {
                    continue;
                }

                var optionLabel = container.SearchCode(key.ToString());
                if (optionLabel == null)
                {
                    continue;
                }

                var strategy = optionLabel.UINumberFormat.Value as NStrategy.NOptionLabel.IStrategy;

                string labelValue = optionLabel.Label.Value;
                string optionValueString = strategy.GetConvertValue(key, optionValue);

                var listItem = setItemPopup.InfoList.Add(new ListItem(), false);
                var setStatItem = listItem as SetStatListItem;

                setStatItem.SetInfoType(labelValue + " : " + optionValueString, isEnable);
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EPermill key in
                Enum.GetValues(typeof (Logic.NTable.NSubFlyweight.Option.Type.EPermill)))
            {
                if (key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EPermill.__MAX__))
                {
                    continue;
                }

                // Permill options follow the same path as percent ones: the raw integer goes to
                // the label's strategy for formatting.
                int optionValue = option.GetPermill(key).RawValue;
                if (optionValue == 0)
                {
                    continue;
                }

                var optionLabel = container.SearchCode(key.ToString());
                if (optionLabel == null)
                {
                    continue;
                }

                var strategy = optionLabel.UINumberFormat.Value as NStrategy.NOptionLabel.IStrategy;

                string labelValue = optionLabel.Label.Value;
                string optionValueString = strategy.GetConvertValue(key, optionValue);

                var listItem = setItemPopup.InfoList.Add(new ListItem(), false);
                var setStatItem = listItem as SetStatListItem;

                setStatItem.SetInfoType(labelValue + " : " + optionValueString, isEnable);
            }

            // Boolean options have no value to show, so a set flag yields a row holding only the
            // label text.
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EBoolean key in
                Enum.GetValues(typeof (Logic.NTable.NSubFlyweight.Option.Type.EBoolean)))
            {
                if (key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.__MAX__))
                {
                    continue;
                }

                bool optionValue = option.GetBoolean(key);
                if (optionValue == false)
                {
                    continue;
                }

                var optionLabel = container.SearchCode(key.ToString());
                if (optionLabel == null)
                {
                    continue;
                }

                var strategy = optionLabel.UINumberFormat.Value as NStrategy.NOptionLabel.IStrategy;

                string labelValue = optionLabel.Label.Value;

                var listItem = setItemPopup.InfoList.Add(new ListItem(), false);
                var setStatItem = listItem as SetStatListItem;

                setStatItem.SetInfoType(labelValue, isEnable);
            }
        }

        /// <summary>
        /// Adds the set-option summary row to StatList and builds the linked SetItemPopup. Only
        /// items belonging to exactly one set are handled, and if any tier of that set has no
        /// SetOption the whole section, popup included, is left out. The summary text depends on
        /// the highest tier the player currently meets, and the button sprite comes from the item's
        /// grade.
        /// </summary>
        private static void SetSetItemInfo(ItemInfo info, ref BaseEquip popup)
        {
            var setItems = info.Flyweight.Equip.SetItemsList;

            // An item in no set, or in more than one, gets no set section.
            if (setItems.Count != 1)
            {
                return;
            }

            var flyweight = setItems[0];

            // One tier without a SetOption is enough to drop the section, since the popup later
            // reads every tier's SetOption.Option.
            foreach (var combination in flyweight.Combination)
            {
                if (combination.SetOption == null)
                {
                    return;
                }
            }

            var size = new Vector2(0f, 30f);
            var listItem = popup.StatList.Add(new ListItem(size), true);
            var statList = listItem as StatListItem;
            // The item's own table row is needed below for its grade, which decides the button
            // sprite.
            var itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;


            // The user's set tree maps a set to the bundle of its pieces now worn; a missing key
            // means no piece of this set is worn, and equippedCount stays 0.
            var setTree = Logic.Static.Entity.User.Property.Suit.SetItemsTree;
            Logic.NFeature.NProperty.Suit.SetItemBundle setItemBundle;
            bool isEquipped = setTree.TryGetValue(flyweight, out setItemBundle);

            int equippedCount = 0;
            if (isEquipped)
            {
                // Combinations are assumed to be ordered by ascending Condition. The last one met
                // wins, so with conditions 2, 4 and 6 and 5 pieces worn, equippedCount becomes 4.
                foreach (var combination in flyweight.Combination)
                {
                    int count = setItemBundle.GetCount();

                    if (count >= combination.Condition)
                    {
                        equippedCount = combination.Condition;
                    }
                }
            }
            string labelCategory = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                Instance.GetMessage("ItemInfoPopup_SetOption_Label");

            string labelContents = string.Empty;
            // 0 means no tier is met and the disable text is used; otherwise the enable text is
            // formatted with the met tier's condition, e.g. 4 worn against tiers 2, 4 and 6 passes
            // 4 as {0}.
            if (equippedCount == 0)
            {
                labelContents = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                    Instance.GetMessage("ItemInfoPopup_SetOption_Description_Disable");
            }
            else
            {
                labelContents = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                    Instance.GetMessage("ItemInfoPopup_SetOption_Description_Enable");

                labelContents = string.Format(labelContents, equippedCount);
            }
            var grade = itemFlyweight.Equip.Grade;
            // Items without a grade fall back to this fixed sprite name.
            var buttonName = "tooltip_set_option_btn_non";
            if (grade != null)
            {
                buttonName = grade.SetItemButtonName.Value;
            }

            // The button handler is given the SetItemPopup, and the row shows the category label
            // and the tier text built above.
            statList.SetContentsSetOption(new ShowSetOption(popup.SetItemPopup), buttonName, labelCategory, labelContents);


            // The popup's contents are built here on every call, whether or not its button is
            // used.
            ShowSetItemInfoPopup(info, ref popup.SetItemPopup);
        }

        /// <summary>
        /// Writes the SetItemPopup: the set name, one row per member item marked worn or not, a
        /// separator line, then for each tier a heading row followed by that tier's option rows. It
        /// repeats the single-set and all-SetOption guards from SetSetItemInfo, so it can be called
        /// alone. InfoList is sorted once at the end, after all rows are added.
        /// </summary>
        private static void ShowSetItemInfoPopup(ItemInfo info, ref SetItemPopup setItemPopup)
        {
            var setItems = info.Flyweight.Equip.SetItemsList;
            if (setItems.Count != 1)
            {
                return;
            }

            var setItem = setItems[0];

            foreach (var combination in setItem.Combination)
            {
                if (combination.SetOption == null)
                {
                    return;
                }
            }

            string setName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                Instance.GetMessage(setItem.NameLanguage);

            setItemPopup.Name.SetText(setName, false);

            var setTree = Logic.Static.Entity.User.Property.Suit.SetItemsTree;
            Logic.NFeature.NProperty.Suit.SetItemBundle setItemBundle;
            // When the set is not worn, setItemBundle stays null; the null check before IsContains
            // relies on that.
            bool isEquipped = setTree.TryGetValue(setItem, out setItemBundle);


            foreach (var element in setItem.Item)
            {
                var code = element.Code;
                var itemFlyweight = code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // 아이템 이름
                string itemName;
                // A member's own name entry takes priority; without one, the item table's name is
                // used.
                if (!string.IsNullOrEmpty(element.NameLanguage))
                {
                    itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                        Instance.GetMessage(element.NameLanguage);
                }
                else
                {
                    itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                        Instance.GetMessage(itemFlyweight.Language);
                } 

                UIListItem listItem;
                // Members sharing a display name share one row: the first creates it and is stored
                // in NameTree, later ones reuse it, and the last SetPartsType call decides what
                // that row shows.
                if (setItemPopup.NameTree.ContainsKey(itemName))
                {
                    listItem = setItemPopup.NameTree[itemName];
                    
                }
                else
                {
                    listItem = setItemPopup.InfoList.Add(new ListItem(), false);
                    setItemPopup.NameTree.Add(itemName, listItem as SetStatListItem);
                }
                var statListItem = listItem as SetStatListItem;
                
                bool equipFlg = false;
                // A member counts as worn when the user's bundle for this set contains its item
                // code.
                if (setItemBundle != null && setItemBundle.IsContains(element.Code)) // 장착 중인 아이템
                {
                    equipFlg = true;
                }

                // Items with no weapon type show their parts name as the type text; weapons show
                // the weapon type name.
                if (itemFlyweight.Equip.WeaponType == null)
                {
                    var parts = itemFlyweight.Equip.Parts;
                    string weaponTypeString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                        Instance.GetMessage(parts.Language.Value);

                    statListItem.SetPartsType(itemName, weaponTypeString, equipFlg);
                }
                else
                {
                    var weaponType = itemFlyweight.Equip.WeaponType;
                    string weaponTypeString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                        Instance.GetMessage(weaponType.Language.Value);

                    statListItem.SetPartsType(itemName, weaponTypeString, equipFlg);
                }
            }
            // -------- 줄을 넣어줌 ------------
            var emptyLine = setItemPopup.InfoList.Add(new ListItem(), false);
            var emptyTemp = emptyLine as SetStatListItem;
            // The separator row splits the member list from the tier list.
            emptyTemp.SetLineType();
            

            // Picks the last tier whose condition the worn count meets, the same rule used for the
            // summary row; with tiers 2, 4 and 6 and 5 pieces worn, only the tier for 4 ends up
            // active, and tier 2 is drawn inactive.
            Logic.NTable.NFlyweight.NItem.SetItems.BinaryCombinationElement activeElement = null;
            if (isEquipped)
            {
                foreach (var combination in setItem.Combination)
                {
                    int count = setItemBundle.GetCount();

                    if (count >= combination.Condition)
                    {
                        activeElement = combination;
                    }
                }
            }
            
            foreach (var combination in setItem.Combination)
            {
                var listItem2 = setItemPopup.InfoList.Add(new ListItem(), false);
                var setStatItem = listItem2 as SetStatListItem;

                string labelText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                    Instance.GetMessage("SetItems_SetEffectLabel");

                labelText = string.Format(labelText, combination.Condition);

                bool isActive = false;
                // Tiers are matched by reference to the chosen element, so exactly one tier, or
                // none, is highlighted.
                if (activeElement !=null && combination == activeElement)
                {
                    isActive = true;
                }
                setStatItem.SetLabelType(labelText, isActive);

                // The tier's option rows follow its heading and share its active state.
                WriteSetItemOption(combination.SetOption.Option, isActive, ref setItemPopup);
            }
            setItemPopup.InfoList.Sort();
        }

        /// <summary>
        /// Writes the popup header: item name and colour, grade frame and text, upgrade gauge,
        /// masterpiece label, icon, required level, allowed classes or jobs, and parts type.
        /// Grade-dependent widgets are reset first and set only when the data is present. The
        /// player's level and job are compared against the item's requirements to colour those
        /// lines.
        /// </summary>
        private static void SetPopupBaseInfo(ItemInfo info, ref BaseEquip popup)
        {
            var itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                Instance.GetMessage(itemFlyweight.Language);

            // For a live item whose equip data is sealed, the name is placed into the sealed-name
            // message format.
            if (info.Item != null && info.Item.Equip != null && info.Item.Equip.IsSealed)
            {
                var breakageMessage =
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                        Instance.GetMessage("UIItemInfoPopup_Trace");

                itemName = string.Format(breakageMessage, itemName);
            }

            // This base colour is kept for the name when the item has no grade.
            Color itemNameColor = NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE;

            // The frame is disabled up front and enabled only in the grade branch, so an item
            // without a grade shows no frame.
            popup.GradeFrame.Disable();

            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            // 등급
            if (!itemFlyweight.Equip.Null && itemFlyweight.Equip.Grade != null)
            {
                // The grade's colour is used both for the item name and for the grade text.
                itemNameColor = itemFlyweight.Equip.Grade.ColorRef.Flyweight.Color;

                popup.GradeFrame.Enable();
                var gradeComponent = itemFlyweight.Equip.Grade;

                popup.GradeFrame.SetSprite(gradeComponent.IconName.Value);

                string prefix = language.GetMessage("ItemInfoPopup_Grade_Label");
                string gradeName = language.GetMessage(gradeComponent.Language.Value);
                popup.Grade.SetText(prefix, gradeName);
                popup.Grade.Content.SetColor(itemNameColor);


                // The upgrade gauge needs a live item, since it shows that item's current Count
                // against the table MaxLevel.
                if (!info.Flyweight.Equip.Upgrade.Null && info.Item != null)
                {
                    popup.UpgradeGrade.Enable(info.Item.Equip.Count, info.Flyweight.Equip.Upgrade.MaxLevel);
                }
            }

            // A live masterpiece item with a label row shows the label line in place of the grade
            // line; otherwise the label line is hidden.
            if (info.Item != null && !info.Flyweight.Equip.Null && !info.Flyweight.Equip.MasterPiece.Null && info.Item.Equip.LabelFlyweight != null)
            {
                popup.Grade.Obj.SetActive(false);
                popup.Label.Obj.SetActive(true);
                var flyweight = info.Item.Equip.LabelFlyweight;
                string gradeName = flyweight.Language.Value;
                string prefix = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_MasterPiece_Label");
                string labelName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(gradeName);
                popup.Label.SetText(prefix + " : ", labelName);
            }
            else
            {
                popup.Label.Obj.SetActive(false);
            }
            
            // 아이템명
            popup.ItemName.SetText(itemName, false);
            popup.ItemName.SetColor(itemNameColor);

            // 아이템 아이콘
            popup.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);


            // 요구레벨
            int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            int itemLevel = info.Flyweight.Equip.Level;
            // The level text turns red only when the item needs a higher level than the player
            // has, e.g. item level 50 with player level 45.
            if (itemLevel > playerLevel)
            {
                popup.RequiredLevel.Content.SetColor(UIBase.ReferenceCollection.FontColor.RED);
            }
            string prefix2 = language.GetMessage("ItemInfoPopup_RequiredLevel_Label");
            popup.RequiredLevel.SetText(prefix2, itemLevel.ToString());


            // 요구 클래스, 잡
            string prefix3 = language.GetMessage("ItemInfoPopup_RequiredClass_Label");
            // Items usable by every job show the common-class text in the permission colour
            // without checking the player's job.
            if (info.Flyweight.Equip.JobSet.Type == Logic.NTable.NFlyweight.NCharacter.JobSet.EType.All)
            {
                string commonItemString = language.GetMessage("ItemInfo_CommonClass");

                popup.RequiredClass.SetText(prefix3, commonItemString);
                popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);
            }
            else
            {
                string typeString1 = string.Empty;
                string typeString2 = string.Empty;
                // A class restriction yields one class name code; a job restriction yields one job
                // name code plus a second when Index2 is nonzero.
                if (info.Flyweight.Equip.JobSet.Type == Logic.NTable.NFlyweight.NCharacter.JobSet.EType.Class)
                {
                    typeString1 =
                        ClientLogic.Table.NFlyweight.NCharacter.Class.Static.Instance.BinaryContainer.SearchIndex
                            (info.Flyweight.Equip.JobSet.Index).ClassName;
                }
                else if(info.Flyweight.Equip.JobSet.Type == Logic.NTable.NFlyweight.NCharacter.JobSet.EType.Job)
                {
                    typeString1 =
                        ClientLogic.Table.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(
                            info.Flyweight.Equip.JobSet.Index).JobName.Value;

                    if (info.Flyweight.Equip.JobSet.Index2 != 0)
                    {
                        typeString2 =
                            ClientLogic.Table.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(
                                info.Flyweight.Equip.JobSet.Index2).JobName.Value;
                    }
                }
                // The collected strings are language codes, resolved here to their displayed
                // messages.
                var classFlyweight =
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(typeString1);

                string totalClassString = classFlyweight.Msg.Value;
                // With a second job, the two names are joined with a comma and a space, as "A, B".
                if (typeString2 != string.Empty)
                {
                    totalClassString += ", ";
                    var classFlyweight2 =
                        ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(typeString2);

                    totalClassString += classFlyweight2.Msg.Value;
                }

                // The colour shows whether the player's current job passes this item's job set.
                if (!info.Flyweight.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, info.Flyweight))
                {
                    popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_NONE_PERMISSION);
                }
                else
                {
                    popup.RequiredClass.Content.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_CLASS_PERMISSION);
                }

                popup.RequiredClass.SetText(prefix3, totalClassString);
            }

            // 부위타입
            string prefix4 = language.GetMessage("ItemInfoPopup_PartsType_Label");
            string equipPartString = string.Empty;

            // The parts type text follows the same rule as member rows in the set popup: parts
            // name without a weapon type, weapon type name otherwise.
            var code = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            if (code.Equip.WeaponType == null)
            {
                var parts = info.Flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;
                
                string weaponTypeString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                    Instance.GetMessage(parts.Language.Value);

                equipPartString = weaponTypeString;
            }
            else
            {
                equipPartString =
                    language.GetMessage(code.Equip.WeaponType.Language.Value);
            }

            popup.PartsType.SetText(prefix4, equipPartString);
        }

        /// <summary>
        /// Writes binding information. The table row is taken from info, or from the live item when
        /// info has none. The bind text goes to BindLabel, and a disposable-bind count row is added
        /// to StatList when Common reports one. Popups without a BindLabel get neither.
        /// </summary>
        private static void SetDisposableKarmaScissorsCountInfo(ItemInfo info, ref BaseEquip popup)
        {
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = info.Flyweight;

            // Info built without a table row can still be handled through the live item's base
            // row.
            if (flyweight == null && info.Item != null)
            {
                flyweight = info.Item.Base.Flyweight;
            }

            if (flyweight == null)
            {
                return;
            }

            if (null == popup.BindLabel)
            {
                return;
            }

            string bindString;
            // BindLabel is enabled only when WriteBindOption returns true with text.
            if (Common.WriteBindOption(info.Item, flyweight, out bindString))
            {
                popup.BindLabel.SetText(bindString, false);
                popup.BindLabel.Enable();
            }

            string label;
            int value;
            // The disposable row shows the label and count given back by WriteDisposableBind, and
            // the list is re-sorted after the row is added.
            if (Common.WriteDisposableBind(info.Item, flyweight, out label, out value))
            {
                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                
                string prefix = language.GetMessage("ItemInfoPopup_DisposableUnbindCount");

                statItem.SetContents(label, value.ToString(), string.Empty, string.Empty, false);

                popup.StatList.Sort();
            }
        }

        /// <summary>
        /// Adds masterpiece label option rows for a live item whose label period has not ended.
        /// Each value entry in NewTree with a nonzero LabelValue becomes a row, and a row with the
        /// period's end date follows them. Items without equip data, without masterpiece data or
        /// with an ended period add nothing.
        /// </summary>
        private static void SetLabelItemInfo(ItemInfo info, ref BaseEquip popup)
        {
            if (info.Item == null)
            {
                return;
            }

            if (info.Item.Base.Flyweight.Equip.Null)
            {
                return;
            }

            if (info.Item.Base.Flyweight.Equip.MasterPiece.Null)
            {
                return;
            }

            var labelPeriod = info.Item.Equip.GetLabelPeriod();
            // The period counts as over once its end time is at or before the current server time
            // in local form.
            if (labelPeriod.EndTime <= Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                return;
            }

            var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            foreach (var data in info.NewTree)
            {
                var label = data.Key;
                var rawData = data.Value;

                // Only value entries carry a LabelValue; description entries are skipped.
                if (rawData.Type != EDataType.Value)
                {
                    continue;
                }

                var valueData = rawData as ValueData;

                // A zero LabelValue means the label adds nothing to this option, so no row is
                // shown.
                if (valueData.LabelValue == 0)
                {
                    continue;
                }

                var labelData = container.Search(valueData.Code) as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;

                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                Common.SetStatListItemLabel(statItem, labelData.Label.Value, valueData);
            }

            string labelString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_MasterPiece_LabelOption_Period");
            // The period message gets the end time's year, month and day as three separate format
            // arguments.
            labelString = string.Format(labelString, labelPeriod.EndTime.Year, labelPeriod.EndTime.Month, labelPeriod.EndTime.Day);

            var size2 = new Vector2(0f, 30f);
            var listItem2 = popup.StatList.Add(new ListItem(size2), false);
            var statItem2 = listItem2 as StatListItem;
            statItem2.SetContentsLabelOptionPeriod(labelString);

            popup.StatList.Sort();
        }

        /// <summary>
        /// Adds a row with the successful upgrade count for a live, upgradable item, and only when
        /// that count is nonzero. A description entry is written into info before the row is built
        /// from it, so Common.SetStatListItem receives it together with the compare flag.
        /// </summary>
        private static void SetPopupSuccessUpgradeInfo(ItemInfo info, ref BaseEquip popup)
        {
            if (info.Item == null)
            {
                return;
            }

            if (info.Item.Base.Flyweight.Equip.Null)
            {
                return;
            }

            if (info.Item.Base.Flyweight.Equip.Upgrade.Null)
            {
                return;
            }

            if (info.Item.Equip.SuccessCount == 0)
            {
                return;
            }

            var size = new Vector2(0f, 30f);
            var listItem = popup.StatList.Add(new ListItem(size), false);
            var statItem = listItem as StatListItem;

            var rawData = new DescriptionData("SuceessUpgrade", EDescriptionDataType.SuccessUpgrade);
            info.Write(rawData, false);

            string prefix = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIItemInfoPopup_SuccessUpgradeLabel");
            int value = info.Item.Equip.SuccessCount;

            // The row text is the label, a spaced colon and the count; a count of 3 gives "label :
            // 3".
            Common.SetStatListItem(statItem, prefix + " : " + value, rawData, info.IsCompared);
            
            popup.StatList.Sort();
        }

        /// <summary>
        /// Adds one row with the unique-item message when the item is flagged unique. A live item
        /// is checked through its base table row; without one, info's own table row is used. Both
        /// paths add the same row.
        /// </summary>
        private static void SetUniqueOptionWrite(ItemInfo info, ref BaseEquip popup)
        {
            if (info.Item != null)
            {
                if (info.Item.Base.Flyweight.Equip.Null)
                {
                    return;
                }

                if (!info.Item.Base.Flyweight.Equip.Unique)
                {
                    return;
                }

                string labelString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Item_Equip_Unique");
                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                statItem.SetContents(labelString, string.Empty, string.Empty, string.Empty);
            }
            else if (info.Flyweight != null)
            {
                if (info.Flyweight.Equip.Null)
                {
                    return;
                }

                if (!info.Flyweight.Equip.Unique)
                {
                    return;
                }

                string labelString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Item_Equip_Unique");
                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                statItem.SetContents(labelString, string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Adds one StatList row for each option label, in the label table's order, whose code has
        /// data in info. Value entries are skipped only when both the item's combined value and the
        /// compared value are zero; description entries are always shown. The list is sorted once
        /// after all rows are added.
        /// </summary>
        private static void SetPopupOptionInfo(ItemInfo info, ref BaseEquip popup)
        {
            var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            foreach (ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight code in container)
            {
                IData data;
                if (!info.Search(code.Code.Value, out data))
                {
                    continue;
                }

                if (data.Type == EDataType.Value)
                {
                    var valueData = data as ValueData;

                    // An option at 0 on this item but nonzero on the compared item still gets a
                    // row, e.g. own 0 against compared 5, so the difference can be shown.
                    if (valueData.CombineValue == 0 && valueData.ComparedValue == 0)
                    {
                        continue;
                    }
                }

                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                Common.SetStatListItem(statItem, code.Label.Value, data, info.IsCompared);
            }
            popup.StatList.Sort();
        }
        /// <summary>
        /// Adds special buff rows for a live item whose upgrade count has reached the maximum
        /// level. The upgrade row for that maximum level is looked up, and each of its two buff
        /// parts that is present adds a description row built from its probability and duration.
        /// </summary>
        private static void SetPopupSpecialOptionInfo(ItemInfo info, ref BaseEquip popup)
        {
            if (info.Item == null)
            {
                return;
            }

            if (info.Item.Base.Flyweight.Equip.Null)
            {
                return;
            }

            if (info.Item.Base.Flyweight.Equip.Upgrade.Null)
            {
                return;
            }

            int maxLevel = info.Item.Base.Flyweight.Equip.Upgrade.MaxLevel;
            int itemCount = info.Item.Equip.Count;

            // With a max level of 10, a count of 9 shows nothing, while a count of 10 or more
            // continues.
            if (maxLevel > itemCount)
            {
                return;
            }

            Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight defaultFlyweight = null;
            info.Item.Equip.Flyweight.DefaultTree.TryGetValue(maxLevel, out defaultFlyweight);

            // A maximum level without its own upgrade row shows no special rows.
            if (defaultFlyweight ==null)
            {
                return;
            }

            if (!defaultFlyweight.SkillUsedBuff.Null)
            {
                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                var rawData = new DescriptionData("Special", EDescriptionDataType.SpecialInfo);
                info.Write(rawData, false);
                // The table numbers are scaled before formatting: Probability 55 becomes 5.5, and
                // TimeLength 3000 becomes 3.
                float probability = defaultFlyweight.SkillUsedBuff.Probability / 10.0f;
                float time = defaultFlyweight.SkillUsedBuff.TimeLength / 1000.0f;
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(defaultFlyweight.SkillUsedBuff.Description);
                string value = string.Format(message, probability, time);
                Common.SetStatListItem(statItem, value, rawData, info.IsCompared);

                popup.StatList.Sort();
            }

            if (!defaultFlyweight.AttackedBuff.Null)
            {
                var size = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(size), false);
                var statItem = listItem as StatListItem;

                var rawData = new DescriptionData("Special", EDescriptionDataType.SpecialInfo);
                info.Write(rawData, false);

                // The attacked buff uses the same scaling and message layout as the skill buff
                // above.
                float probability = defaultFlyweight.AttackedBuff.Probability / 10.0f;
                float time = defaultFlyweight.AttackedBuff.TimeLength / 1000.0f;
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(defaultFlyweight.AttackedBuff.Description);
                string value = string.Format(message, probability, time);

                Common.SetStatListItem(statItem, value, rawData, info.IsCompared);

                popup.StatList.Sort();
            }
        }
        /// <summary>
        /// Shows the single strongest main option in the large widgets. All six widgets are hidden
        /// first, and the small ones stay hidden. Among NewMainOptionTree entries that have a label
        /// row, are value entries and have a nonzero combined value, the one with the largest
        /// combined value is chosen. When nothing qualifies, every widget stays hidden.
        /// </summary>
        private static void SetPopupMainOptionInfo(ItemInfo info, ref BaseEquip popup)
        {
            popup.BigMainOptionLabel.gameObject.SetActive(false);
            popup.BigMainOptionValue.gameObject.SetActive(false);
            popup.SmallMainOption1Label.gameObject.SetActive(false);
            popup.SmallMainOption1Value.gameObject.SetActive(false);
            popup.SmallMainOption2Label.gameObject.SetActive(false);
            popup.SmallMainOption2Value.gameObject.SetActive(false);

            var valueData = null as ValueData;
            string mainOptionName = string.Empty;
            // Starting at -1 lets any positive value win; because the test is strict, the first of
            // equal values is kept, and negative values never replace the start.
            int mainOptionValue = -1;

            var iter = info.NewMainOptionTree.GetEnumerator();
            while (iter.MoveNext())
            {
                var pair = iter.Current;

                var optionLabelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
                var optionLabelFlyweight = optionLabelContainer.Search(pair.Key) as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;

                if (optionLabelFlyweight == null)
                {
                    continue;
                }

                if (pair.Value.Type == EDataType.Description)
                {
                    continue;
                }

                var data = pair.Value as ValueData;

                if (data.CombineValue == 0)
                {
                    continue;
                }

                if (data.CombineValue > mainOptionValue)
                {
                    valueData = data;
                    mainOptionName = optionLabelFlyweight.ItemInfoMainOption.Value;
                    mainOptionValue = data.CombineValue;
                }
            }

            if (valueData == null)
            {
                return;
            }

            popup.BigMainOptionLabel.SetText(mainOptionName);
            popup.BigMainOptionLabel.gameObject.SetActive(true);
            popup.BigMainOptionValue.gameObject.SetActive(true);

            string valueString = string.Empty;
            // Integers are shown as they are; percent values are scaled by 0.01 and rounded to one
            // decimal place, so 1234 shows as 12.3%.
            if (valueData.ValueType == EValueDataType.Integer)
            {
                valueString = valueData.CombineValue.ToString();
            }
            else if (valueData.ValueType == EValueDataType.Percent)
            {
                double temp = System.Math.Round(valueData.CombineValue * 0.01f, 1);
                valueString = temp + "%";
            }
            else if (valueData.ValueType == EValueDataType.Permill)
            {
                double temp = System.Math.Round(valueData.CombineValue * 0.001f, 1);
                valueString = temp + "%";
            }

            popup.BigMainOptionValue.SetText(valueString);
        }

        /// <summary>
        /// Enables the equipped label with a fixed text string.
        /// </summary>
        private static void SetPopupMainOptionEquipped(ref BaseEquip popup)
        {
            popup.EquipedLabel.Enable();
            popup.EquipedLabel.SetText("장착중", false);
        }

        /// <summary>
        /// Builds display info from table data alone, at the given upgrade count and with no
        /// instance. The base equip and vehicle options fill the first option group; the upgrade
        /// tier's options fill the second when the count is above 0 and the tier has a row, and
        /// the other two groups stay empty.
        /// </summary>
        public static ItemInfo ReadDummyInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
        {
            var itemInfo = new ItemInfo(flyweight, upgradeLevel);

            var unit = new Logic.NFeature.NProperty.NBattler.Option();
            unit.Init();
            unit.Append(flyweight.Equip.Option);

            if (flyweight.Vehicle != null)
            {
                unit.Append(flyweight.Vehicle.Option);
            }

            var skill = new Logic.NFeature.NProperty.NBattler.Option();
            skill.Init();
            Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight defaultFlyweight;
            // The tier row is read from the upgrade table's DefaultTree for the requested level.
            if (0 < upgradeLevel && !flyweight.Equip.Upgrade.Null
                && flyweight.Equip.Upgrade.UpgradeRef.DefaultTree.TryGetValue(upgradeLevel, out defaultFlyweight))
            {
                skill.Append(defaultFlyweight.Option);
            }
            var costume = new Logic.NFeature.NProperty.NBattler.Option();
            costume.Init();

            var specialSkill = new Logic.NFeature.NProperty.NBattler.Option();
            specialSkill.Init();

            Common.WriteOption(itemInfo, unit, skill, costume, specialSkill);

            var parts = flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;

            // Only the part's main option codes are copied, and description entries or zero
            // combined values are dropped here, so the tree holds displayable values only.
            foreach (var label in parts.MainOptions)
            {
                IData data;
                bool isValid = itemInfo.Search(label.Code.Value, out data);

                if (!isValid)
                {
                    continue;
                }

                if (data.Type == EDataType.Description)
                {
                    continue;
                }

                var valueData = data as ValueData;

                if (valueData.CombineValue == 0)
                {
                    continue;
                }

                itemInfo.NewMainOptionTree.Add(label.Code.Value, data);
            }
            
            return itemInfo;
        }

        /// <summary>
        /// Builds display info for a live item. Its dynamic options plus any vehicle options fill
        /// the first option group, its current upgrade row the second, its potential options the
        /// third and its label options the fourth. Common.WriteOption combines the four groups into
        /// itemInfo, and then the part's main option codes are copied into NewMainOptionTree.
        /// </summary>
        public static ItemInfo ReadInfo(Logic.NFeature.Item item, int count)
        {
            var itemInfo = new ItemInfo(item, count);
            var flyweight = item.Base.Flyweight;

            var unit = new Logic.NFeature.NProperty.NBattler.Option();
            unit.Init();
            // 동적 옵션
            foreach (var pair in item.Equip.DynamicOptionTree)
            {
                short key = pair.Key;
                int value = pair.Value;

                // Each stored option index is resolved to its table row; SortType selects the enum
                // that the row's Code string is parsed into, and Enum.Parse throws if the code is
                // not a member name of that enum.
                var optionFlyweight =
                        Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(key);

                if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EInteger)
                        Enum.Parse(typeof (Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionFlyweight.Code.Value);

                    // SortType values other than the three handled here add nothing to the group.
                    unit.AppendInteger(type, value);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPercent)
                        Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionFlyweight.Code.Value);

                    unit.AppendPercent(type, value);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPermill)
                        Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionFlyweight.Code.Value);

                    unit.AppendPermill(type, value);
                }
            }
            if (flyweight.Vehicle != null)
            {
                unit.Append(flyweight.Vehicle.Option);
            }

            var skill = new Logic.NFeature.NProperty.NBattler.Option();
            skill.Init();
            // The item's current upgrade row, when it has one, supplies the second group.
            if (item.Equip.DefaultFlyweight != null)
            {
                skill.Append(item.Equip.DefaultFlyweight.Option);
            }


            var costume = new Logic.NFeature.NProperty.NBattler.Option();
            costume.Init();
            // Potential options go through the same index-to-enum conversion as dynamic options,
            // but fill the third group.
            foreach (var pair in item.Equip.PotentialOptionTree)
            {
                short key = pair.Key;
                int value = pair.Value;

                var optionFlyweight =
                        Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(key);

                if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EInteger)
                        Enum.Parse(typeof (Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionFlyweight.Code.Value);

                    costume.AppendInteger(type, value);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPercent)
                        Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionFlyweight.Code.Value);

                    costume.AppendPercent(type, value);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPermill)
                        Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionFlyweight.Code.Value);

                    costume.AppendPermill(type, value);
                }
            }
            
            var specialSkill = new Logic.NFeature.NProperty.NBattler.Option();
            specialSkill.Init();
            // Label options fill the fourth group with the same conversion.
            foreach (var pair in item.Equip.LabelOptionTree)
            {
                short key = pair.Key;
                int value = pair.Value;

                var optionFlyweight =
                        Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(key);

                if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EInteger)
                        Enum.Parse(typeof (Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionFlyweight.Code.Value);

                    specialSkill.AppendInteger(type, value);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPercent)
                        Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionFlyweight.Code.Value);

                    specialSkill.AppendPercent(type, value);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                {
                    var type =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPermill)
                        Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionFlyweight.Code.Value);

                    specialSkill.AppendPermill(type, value);
                }
            }

            Common.WriteOption(itemInfo, unit, skill, costume, specialSkill);

            var parts = flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;

            foreach (var label in parts.MainOptions)
            {
                IData data;
                bool isValid = itemInfo.Search(label.Code.Value, out data);

                if (!isValid)
                {
                    continue;
                }
                // Unlike the table-only path, entries are copied without filtering;
                // SetPopupMainOptionInfo drops description and zero entries when it draws them.
                itemInfo.NewMainOptionTree.Add(label.Code.Value, data);
            }
            
            return itemInfo;
        }

        /// <summary>
        /// Shows the remaining-time text for a timed item. The widget is disabled first and enabled
        /// only when Common.GetPeriodText returns true for a non-null item.
        /// </summary>
        private static void SetPeriodExpireRemainTime(BaseEquip baseEquip, Logic.NFeature.Item item)
        {
            baseEquip.ExpireRemainTime.Disable();
            if (item == null)
            {
                return;
            }

            string expireRemainTime = string.Empty;
            bool result = Common.GetPeriodText(item, out expireRemainTime);

            if (!result)
            {
                return;
            }

            baseEquip.ExpireRemainTime.Enable();
            baseEquip.ExpireRemainTime.SetText(expireRemainTime);
        }

        /// <summary>
        /// Draws one popup side. StatList is emptied first, so rows from an earlier item do not
        /// remain. The writers then add rows in a fixed order, and the description and image come
        /// last because each draws a separator only when rows already exist. The right button is
        /// enabled for items whose parts type has a Count above 1.
        /// </summary>
        private static void Setting(BaseEquip baseEquip, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData, ItemInfo itemInfo, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            baseEquip.StatList.RemoveAll();

            SetPopupBaseInfo(itemInfo, ref baseEquip);
            SetUniqueOptionWrite(itemInfo, ref baseEquip);
            SetPopupSuccessUpgradeInfo(itemInfo, ref baseEquip);
            SetPopupOptionInfo(itemInfo, ref baseEquip);
            SetPopupSpecialOptionInfo(itemInfo, ref baseEquip);
            SetPopupMainOptionInfo(itemInfo, ref baseEquip);
            SetSetItemInfo(itemInfo, ref baseEquip);
            SetDisposableKarmaScissorsCountInfo(itemInfo, ref baseEquip);
            SetLabelItemInfo(itemInfo, ref baseEquip);
            SetDescription(itemInfo, ref baseEquip);
            SetImage(itemInfo, ref baseEquip);
            // Table-only info has no item, so the focus item from infoData is used for the
            // remaining time.
            SetPeriodExpireRemainTime(baseEquip, itemInfo.Item ?? infoData.FocusItem);


            // This only enables the button; it is not disabled here for other items.
            if (!flyweight.Equip.Null && 1 < flyweight.Equip.Parts.Count.Value)
            {
                baseEquip.RightButton.Enable();
            }
        }

        /// <summary>
        /// Entry point for the normal and compare views. Info is first built from the focus table
        /// row at upgrade 0 and replaced by ReadInfo when a live focus item exists. The count comes
        /// from the normal stack count or the equip count, defaulting to 1. Without a compared item
        /// only the single side is drawn; otherwise both infos are linked and both sides are drawn.
        /// </summary>
        public static void BasePopupSetting(BaseEquipSet baseEquipSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            baseEquipSet.gameObject.SetActive(true);

            // This table-only info is kept only when no live focus item exists.
            var itemInfo = ReadDummyInfo(infoData.FocusItemFlyweight);
            {
                var focusItem = infoData.FocusItem;

                if (focusItem != null)
                {
                    int count = 1;

                    if (infoData.FocusItem.Normal != null)
                    {
                        count = infoData.FocusItem.Normal.StackCount;
                    }
                    else if (infoData.FocusItem.Equip != null)
                    {
                        count = infoData.FocusItem.Equip.Count;
                    }

                    itemInfo = ReadInfo(focusItem, count);
                }
            }
            
            // 단일.
            var singleEquip = baseEquipSet.SingleItem;
            singleEquip.gameObject.SetActive(true);

            if(infoData.FocusComparedItem == null)
            {
                Setting(singleEquip, infoData, itemInfo, infoData.FocusItemFlyweight);
                return;
            }
            
            // The compared count uses the same stack-or-equip rule, with 1 as the default.
            int comparedCount = 1;

            if (infoData.FocusComparedItem.Normal != null)
            {
                comparedCount = infoData.FocusComparedItem.Normal.StackCount;
            }
            else if (infoData.FocusComparedItem.Equip != null)
            {
                comparedCount = infoData.FocusComparedItem.Equip.Count;
            }

            var comparedInfo = ReadInfo(infoData.FocusComparedItem, comparedCount);
            // Linking runs in both directions before either Setting call, so rows on each side can
            // be drawn against the other side's values.
            itemInfo.NewCompare(comparedInfo);
            comparedInfo.NewCompare(itemInfo);

            Setting(singleEquip, infoData, itemInfo, infoData.FocusItemFlyweight);

            // 비교.
            var comparedEquip = baseEquipSet.ComparedItem;
            comparedEquip.gameObject.SetActive(true);

            Setting(comparedEquip, infoData,
                    comparedInfo, infoData.FocusComparedItem.Base.Flyweight);
        }

        /// <summary>
        /// Shows a single table-only popup for an entry of a multi-item view, at upgrade 0 and with
        /// no comparison. It then installs the close-button handler for that view and moves the
        /// popup set to x = -504 in local space.
        /// </summary>
        public static void MultipleBasePopupSetting(BaseEquipSet baseEquipSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            baseEquipSet.gameObject.SetActive(true);

            // 단일.
            var singleEquip = baseEquipSet.SingleItem;
            singleEquip.gameObject.SetActive(true);

            var itemInfo = ReadDummyInfo(infoData.MultipleItemFlyweight);

            Setting(singleEquip, infoData, itemInfo, infoData.MultipleItemFlyweight);

            baseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem.BtnClose();
            baseEquipSet.transform.localPosition = new Vector3(-504f, 0, 0);
            baseEquipSet.gameObject.transform.localPosition = new Vector3(-504f, 0, 0);
        }

        /// <summary>
        /// Adds the item's localized description as a wrapped text row. The row's label is widened
        /// to 90% of the row's default width and grows in height to fit the text. The row's size,
        /// collider and default size are then updated to the measured label. Nothing is added when
        /// the item row, its description code or the resolved text is empty.
        /// </summary>
        private static void SetDescription(ItemInfo info, ref BaseEquip popup, bool damageSkinOnly = false)
        {
            var itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            if (itemFlyweight == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(itemFlyweight.Description))
            {
                return;
            }
            string description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.
                Instance.GetMessage(itemFlyweight.Description);
            if (string.IsNullOrEmpty(description))
            {
                return;
            }
            // A separator row is added only when earlier rows exist, so a popup with no stats
            // starts straight with the description.
            if (popup.StatList.ListItem.Count != 0)
            {
                var emptyListItem = new ListItem(new Vector2(0f, 30f));
                var emptyUIListItem = popup.StatList.Add(emptyListItem, false);
                var emptyTemp = emptyUIListItem as StatListItem;
                emptyTemp.DrawLine();
            }
            var size = new Vector2(0f, 30f);
            var listItem = new ListItem(size);
            listItem.CenterAlign = false;
            var uiListItem = popup.StatList.Add(listItem, false);
            var statItem = uiListItem as StatListItem;
            // The placeholder text set here is replaced by the description below, once the label
            // has been switched to grow in height and its width has been fixed.
            statItem.SetContents("dummy_text", string.Empty, string.Empty, string.Empty, false);
            statItem.Label.Label.overflowMethod = UILabel.Overflow.ResizeHeight;
            // With a default width of 400 the label becomes 360 wide.
            statItem.Label.Label.width = (int)(statItem.DefaultSize.x * 0.9f);
            statItem.Label.SetText(description);
            // The row takes the label's measured size; a description that wraps to 90 high gives a
            // size of (360, 90).
            listItem.Size = new UnityEngine.Vector2(statItem.Label.Label.width, statItem.Label.Label.height);
            var box = statItem.GetComponent<BoxCollider>();
            if (null != box)
            {
                var center = box.center;
                // The collider's centre is moved so its top edge stays at the top of a
                // default-height row and it grows downward: height 90 with a default height of 30
                // gives -45 + 15 = -30.
                center.y = -(statItem.Label.Label.height * 0.5f) + (statItem.DefaultSize.y * 0.5f);
                box.center = center;

                box.size = new Vector3(box.size.x, statItem.Label.Label.height, box.size.z);
            }

            // The stored default size is replaced by the measured size, so it now reflects the
            // wrapped text.
            statItem.DefaultSize = listItem.Size;
            popup.StatList.Sort();
        }
        /// <summary>
        /// Adds the item's preview image as the last row, after a separator when earlier rows
        /// exist. The row is given StatList as its ParentStatList, and the list is re-sorted. Items
        /// without a table row or an image name add nothing.
        /// </summary>
        private static void SetImage(ItemInfo info, ref BaseEquip popup)
        {
            var itemFlyweight = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            if (itemFlyweight == null)
            {
                return;
            }
            string image = itemFlyweight.PreviewImage;
            if (string.IsNullOrEmpty(image))
            {
                return;
            }
            if (popup.StatList.ListItem.Count != 0)
            {
                var emptyUIListItem = popup.StatList.Add(new ListItem(new Vector2(0f, 30f)), false);
                var emptyTemp = emptyUIListItem as StatListItem;
                emptyTemp.DrawLine();
            }
            var listItem = new ListItem(new Vector2(0f, 30f));
            listItem.CenterAlign = false;
            var uiListItem = popup.StatList.Add(listItem, false);
            var statItem = uiListItem as StatListItem;
            statItem.SetcontentImage(image);
            statItem.ParentStatList = popup.StatList;
            popup.StatList.Sort();
        }
    }
}
