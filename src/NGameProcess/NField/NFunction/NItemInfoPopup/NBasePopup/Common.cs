/*
 * Static helpers for an item info popup. WriteOption turns an item's option sets into entries on
 * an ItemInfo, keyed by option code. The SetStatListItem family reads those entries back and
 * writes formatted text and colors into stat list rows. Other helpers build the bind,
 * karma-scissors and period texts, and add or rebuild the potential-option block at the end of a
 * BaseEquip popup's stat list. The PotentialSortKey that WriteOption stores decides the order of
 * the potential rows. The popup's potentialStartIndex and potentialCount tell
 * RemovePotentialItemInfo which rows SetPotentialItemInfo added last time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.NFlyweight;
using DateTime = System.DateTime;
using Logic.NFeature;
using NGameObject.NControl;
using NGameObject.NControl.NItemInfoPopup;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using NGameProcess.NCreature;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
using NGameProcess.NField.NFunction.NTransactionSet;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;
using Option = Logic.NFeature.NProperty.NBattler.Option;
using ItemInfo = NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo;
using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
using OptionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
using ClientBinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using PeriodEnableType = Logic.NTable.NFlyweight.NItem.Item.PeriodEnableType;
using GradeFlyweight = ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight;
using PeriodFlyweight = Logic.NTable.NFlyweight.NItem.Period.Flyweight;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;

namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
    /// <summary>
    /// Has no fields; every piece of state lives in the ItemInfo, list items, popup and Item
    /// objects passed in.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Passes one ValueData to info.Write for each Integer, Percent and Permill code other than
        /// __MAX__, and one DescriptionData for each Boolean code whose value is true. Every entry
        /// is keyed by its enum member name, which the formatters later parse back into the enum.
        /// The four Option arguments are read with the same code, so one entry holds the base,
        /// additional, potential and label value side by side. Returns the same info instance it
        /// was given.
        /// </summary>
        public static ItemInfo WriteOption(ItemInfo info, Option option, Option additional, Option potential, Option label)
        {
            // The label container is fetched once and searched per code by enum name; its
            // SearchCode results are cast with as, so an entry that is missing or of another type
            // stores a null label flyweight in the ValueData.
            Container<OptionLabelFlyweight> labelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            // UI 표기 목록
            // Integer
            foreach (object obj in Enum.GetValues(typeof(EInteger)))
            {
                EInteger enumCode = (EInteger)obj;

                // The __MAX__ member is skipped so it never becomes an entry.
                if (enumCode.Equals(EInteger.__MAX__))
                    continue;

                // The four values go into the ValueData constructor in the order option,
                // additional, potential, label.
                int value = option.GetInteger(enumCode);
                int additionalValue = additional.GetInteger(enumCode);
                int potentialValue = potential.GetInteger(enumCode);
                int labelValue = label.GetInteger(enumCode);

                OptionLabelFlyweight optionLableFlyweight = labelContainer.SearchCode(enumCode.ToString()) as OptionLabelFlyweight;

                // The same cast of info.Flyweight.pair runs on every iteration and is stored on
                // each entry.
                ClientBinaryFlyweight binaryFlyweight = info.Flyweight.pair as ClientBinaryFlyweight;

                // 독립적으로 집계해야할 정보는 독립적 집계정보를 넘겨주기 위해, 잠재정보로 넘어온 옵션에 대해서만 검색해 정보를 제공
                // SortType이 Normal인 것만 뒤짐 => 등장 순서대로 키를 매김
                int potentialSortKey = 0;
                // Without an Item, potentialSortKey stays 0. Otherwise it becomes the 1-based
                // position, among all PotentialOptionTree entries, of the entry whose code equals
                // this enum code.
                if(info.Item != null)
                {
                    foreach(KeyValuePair<short, int> pair in info.Item.Equip.PotentialOptionTree)
                    {
                        // The counter is incremented before the sort-type check, so entries of
                        // other types still count. For a tree of [Percent A, Integer B, Integer
                        // C], looking for C gives 1 (A skipped), 2 (B mismatch), 3 (C matches,
                        // break), so the key is 3.
                        potentialSortKey++;
                        short optionNo = pair.Key;
                        Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionNo);
                        if(optionFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                        {
                            continue;
                        }
                        
                        // Enum.Parse throws ArgumentException if the table code is not an EInteger
                        // member name; only entries whose SortType is Integer reach this parse.
                        EInteger searchingCode = (EInteger)Enum.Parse(typeof(EInteger), optionFlyweight.Code.Value);

                        if(enumCode != searchingCode)
                        {
                            continue;
                        }
                        else
                        {
                            // Breaking keeps the matched position. If no entry matches, the loop
                            // runs to the end and the key equals the number of tree entries.
                            break;
                        }
                    }
                }
                

                // The dictionary key is the enum name, which SetStatListItem and its siblings
                // parse back with Enum.Parse, so the two must stay the same string.
                string dictionaryKey = enumCode.ToString();
                ValueData data = new ValueData(dictionaryKey, binaryFlyweight, optionLableFlyweight, value, additionalValue, potentialValue, labelValue, EValueDataType.Integer);
                data.PotentialSortKey = potentialSortKey;
                // A ValueData is passed to Write for every code, whatever its values;
                // SetPotentialItemInfo later skips entries whose PotentialValue is zero.
                info.Write(data, false);
            }

            // Percent
            foreach (object obj in Enum.GetValues(typeof(EPercent)))
            {
            	// Works like the Integer loop, but reads percent values and matches only
            	// Percent-sorted tree entries.
            	EPercent enumCode = (EPercent)obj;

                if (enumCode.Equals(EPercent.__MAX__))
                    continue;

                // Percent values are stored as their RawValue integers; turning them into display
                // text is left to the label's number-format strategy.
                int value = option.GetPercent(enumCode).RawValue;
                int additionalValue = additional.GetPercent(enumCode).RawValue;
                int potentialValue = potential.GetPercent(enumCode).RawValue;
                int labelValue = label.GetPercent(enumCode).RawValue;

                OptionLabelFlyweight optionLableFlyweight = labelContainer.SearchCode(enumCode.ToString()) as OptionLabelFlyweight;

                ClientBinaryFlyweight binaryFlyweight = info.Flyweight.pair as ClientBinaryFlyweight;

                // 독립적으로 집계해야할 정보는 독립적 집계정보를 넘겨주기 위해, 잠재정보로 넘어온 옵션에 대해서만 검색해 정보를 제공
                // SortType이 Percent인 것만 뒤짐 => 등장 순서대로 키를 매김
                int potentialSortKey = 0;
                if (info.Item != null)
                {
                    foreach (KeyValuePair<short, int> pair in info.Item.Equip.PotentialOptionTree)
                    {
                        potentialSortKey++;
                        short optionNo = pair.Key;
                        Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionNo);
                        // Only Percent-sorted entries are parsed as EPercent, but the key still
                        // counts every tree entry, so keys from the three loops share one position
                        // scale.
                        if (optionFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                        {
                            continue;
                        }

                        EPercent searchingCode = (EPercent)Enum.Parse(typeof(EPercent), optionFlyweight.Code.Value);

                        if (enumCode != searchingCode)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                string dictionaryKey = enumCode.ToString();
                ValueData data = new ValueData(dictionaryKey, binaryFlyweight, optionLableFlyweight, value, additionalValue, potentialValue, labelValue, EValueDataType.Percent);
                data.PotentialSortKey = potentialSortKey;
                info.Write(data, false);
            }

            // Permill
            foreach (object obj in Enum.GetValues(typeof(EPermill)))
            {
                // Works like the Percent loop for permill options.
                EPermill enumCode = (EPermill)obj;

                if (enumCode.Equals(EPermill.__MAX__))
                    continue;

                // Permill values are also stored as RawValue integers.
                int value = option.GetPermill(enumCode).RawValue;
                int additionalValue = additional.GetPermill(enumCode).RawValue;
                int potentialValue = potential.GetPermill(enumCode).RawValue;
                int labelValue = label.GetPermill(enumCode).RawValue;

                OptionLabelFlyweight optionLableFlyweight = labelContainer.SearchCode(enumCode.ToString()) as OptionLabelFlyweight;

                ClientBinaryFlyweight binaryFlyweight = info.Flyweight.pair as ClientBinaryFlyweight;

                // 독립적으로 집계해야할 정보는 독립적 집계정보를 넘겨주기 위해, 잠재정보로 넘어온 옵션에 대해서만 검색해 정보를 제공
                // SortType이 Permill인 것만 뒤짐 => 등장 순서대로 키를 매김
                int potentialSortKey = 0;
                if (info.Item != null)
                {
                    foreach (KeyValuePair<short, int> pair in info.Item.Equip.PotentialOptionTree)
                    {
                        potentialSortKey++;
                        short optionNo = pair.Key;
                        Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionNo);
                        // Only Permill-sorted entries are compared here; the position counting is
                        // the same as in the other two loops.
                        if (optionFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                        {
                            continue;
                        }

                        EPermill searchingCode = (EPermill)Enum.Parse(typeof(EPermill), optionFlyweight.Code.Value);

                        if (enumCode != searchingCode)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                string dictionaryKey = enumCode.ToString();
                ValueData data = new ValueData(dictionaryKey, binaryFlyweight, optionLableFlyweight, value, additionalValue, potentialValue, labelValue, EValueDataType.Permill);
                data.PotentialSortKey = potentialSortKey;
                info.Write(data, false);
            }

            // 단순 정보 적용
            foreach (object obj in Enum.GetValues(typeof(EBoolean)))
            {
                // Boolean codes carry no numeric value, so they become description entries instead
                // of value entries.
                EBoolean enumCode = (EBoolean)obj;

                if (enumCode.Equals(EBoolean.__MAX__))
                    continue;

                // Only the base option is checked; additional, potential and label options are not
                // read for booleans.
                bool value = option.GetBoolean(enumCode);

                if (value == false)
                    continue;

                OptionLabelFlyweight optionLableFlyweight = labelContainer.SearchCode(enumCode.ToString()) as OptionLabelFlyweight;

                string key = enumCode.ToString();
                // The NormalInfo type makes SetStatListItem color this row with the base option
                // color.
                DescriptionData data = new DescriptionData(key, EDescriptionDataType.NormalInfo);
                info.Write(data, false);
            }

            // Returns the same instance that was passed in, after the writes.
            return info;
        }

        /// <summary>
        /// Fills one stat row from an entry. A Description entry gets its label only. A Value entry
        /// gets the combined value, an optional "( base + extended )" column and an optional
        /// comparison arrow, all formatted by the label flyweight's number-format strategy. Entries
        /// of any other type leave the row untouched.
        /// </summary>
        public static void SetStatListItem(StatListItem listItem, string label, IData data, bool isCompared, bool useColorTag = false, string color = "")
        {
            // Description 타입일 때
            if (data.Type == EDataType.Description)
            {
                DescriptionData descriptionData = data as DescriptionData;
                // Description rows show only the label; the value, extend and compared columns are
                // set to empty strings.
                listItem.SetContents(label, String.Empty, String.Empty, String.Empty, useColorTag);

                // When color tags are used, the method returns before any SetColor call, so the
                // label keeps whatever color the tags give it.
                if (useColorTag)
                    return;

                // NormalInfo and Parts use the base option color, SpecialInfo uses the special
                // color, and SuccessUpgrade uses the fixed RGBA 244, 57, 0, 255; any other
                // description type keeps the label's current color.
                if (descriptionData.DescriptionType == EDescriptionDataType.NormalInfo)
                    listItem.Label.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE);
                else if (descriptionData.DescriptionType == EDescriptionDataType.SpecialInfo)
                    listItem.Label.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_SPECIAL);
                else if (descriptionData.DescriptionType == EDescriptionDataType.Parts)
                    listItem.Label.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE);
                else if (descriptionData.DescriptionType == EDescriptionDataType.SuccessUpgrade)
                    listItem.Label.SetColor(new Color32(244, 57, 0, 255));
            }
            // ValueData 타입일 때
            else if (data.Type == EDataType.Value)
            {
                // The as cast is null if a Value-typed entry is not a ValueData, and the next
                // access would then throw.
                ValueData valueData = data as ValueData;
                
                string valueText = String.Empty;
                string extendText = String.Empty;
                string comparedText = String.Empty;

                // Base값이 있을 경우 앵간하면 있을테지만
                string combineText = String.Empty;
                string baseText = String.Empty;
                string extendedText = String.Empty;
                string absComparedText = String.Empty;

                // If the entry's OptionLabelFlyweight is null this line throws. If
                // UINumberFormat.Value is not an IStrategy, strategy is null and the first
                // GetConvertValue call throws.
                var strategy = valueData.OptionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                // ValueType picks the enum that data.Code is parsed into, so Code must be a member
                // name of that enum, as WriteOption writes it. Any other ValueType leaves all four
                // texts empty.
                if (valueData.ValueType == EValueDataType.Integer)
                {
                    EInteger enumValue = (EInteger)Enum.Parse(typeof(EInteger), data.Code);
                    combineText = strategy.GetConvertValue(enumValue, valueData.CombineValue);
                    baseText = strategy.GetConvertValue(enumValue, valueData.BaseValue);
                    extendedText = strategy.GetConvertValue(enumValue, valueData.ExtendValue);
                    // The comparison is formatted as an absolute value because its sign is shown
                    // by the arrow prefix instead.
                    int positiveValue = Mathf.Abs(valueData.ComparedValue);
                    absComparedText = strategy.GetConvertValue(enumValue, positiveValue);
                }
                else if (valueData.ValueType == EValueDataType.Percent)
                {
                    EPercent enumValue = (EPercent)Enum.Parse(typeof(EPercent), data.Code);
                    combineText = strategy.GetConvertValue(enumValue, valueData.CombineValue);
                    baseText = strategy.GetConvertValue(enumValue, valueData.BaseValue);
                    extendedText = strategy.GetConvertValue(enumValue, valueData.ExtendValue);
                    int positiveValue = Mathf.Abs(valueData.ComparedValue);
                    absComparedText = strategy.GetConvertValue(enumValue, positiveValue);
                }
                else if (valueData.ValueType == EValueDataType.Permill)
                {
                    EPermill enumValue = (EPermill)Enum.Parse(typeof(EPermill), data.Code);
                    combineText = strategy.GetConvertValue(enumValue, valueData.CombineValue);
                    baseText = strategy.GetConvertValue(enumValue, valueData.BaseValue);
                    extendedText = strategy.GetConvertValue(enumValue, valueData.ExtendValue);
                    int positiveValue = Mathf.Abs(valueData.ComparedValue);
                    absComparedText = strategy.GetConvertValue(enumValue, positiveValue);
                }

                // The main value column shows the combined value.
                valueText = combineText;

                // A nonzero ExtendValue adds a second column. With base text B and extended text E
                // it reads "( B + E )", and the option text is colored with the special color.
                if (valueData.ExtendValue != 0)
                {
                    extendText = "( " + baseText + " + " + extendedText + " )";
                    listItem.Option.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_SPECIAL);
                }

                // Compared
                if (isCompared)
                {
                    // Zero counts as an increase. For ComparedValue -15 the text is "(▼" followed
                    // by the formatted 15 and ")", colored with the compare-down color.
                    string prefix = (valueData.ComparedValue >= 0) ? "▲" : "▼";
                    comparedText = "(" + prefix + absComparedText + ")";

                    if (valueData.ComparedValue >= 0)
                    {
                        listItem.ComparedOption.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_COMPARE_UP);
                    }
                    else
                    {
                        listItem.ComparedOption.SetColor(NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_COMPARE_DOWN);
                    }
                }
                
                // The color argument is prepended to the value text only. When isCompared is
                // false, the compared column is an empty string.
                listItem.SetContents(label, color + valueText, extendText, comparedText, useColorTag);
            }
        }
        
        /// <summary>
        /// Writes the entry's LabelValue into the row's label-option slot, using the same parse and
        /// strategy as SetStatListItem. data must be a ValueData, or the cast gives null and the
        /// next line throws.
        /// </summary>
        public static void SetStatListItemLabel(StatListItem listItem, string label, IData data)
        {
            // ValueData 타입일 때
            ValueData valueData = data as ValueData;
            String valueText = "";
            var strategy = valueData.OptionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

            if (valueData.ValueType == EValueDataType.Integer)
            {
                EInteger enumValue = (EInteger)Enum.Parse(typeof(EInteger), data.Code);
                valueText = strategy.GetConvertValue(enumValue, valueData.LabelValue);
            }
            else if (valueData.ValueType == EValueDataType.Percent)
            {
                EPercent enumValue = (EPercent)Enum.Parse(typeof(EPercent), data.Code);
                valueText = strategy.GetConvertValue(enumValue, valueData.LabelValue);
            }
            else if (valueData.ValueType == EValueDataType.Permill)
            {
                EPermill enumValue = (EPermill)Enum.Parse(typeof(EPermill), data.Code);
                valueText = strategy.GetConvertValue(enumValue, valueData.LabelValue);
            }
            // An unknown ValueType leaves valueText empty, so only the label is shown.
            listItem.SetContentsLabelOption(label, valueText);
        }
        
        /// <summary>
        /// Fills only the label, through the pet variant of the label-option setter, with an empty
        /// value.
        /// </summary>
        public static void SetStatListItemOnlyLabel(StatListItem listItem, string label)
        {
            listItem.SetContentsLabelOption_pet(label, String.Empty);
        }
        
        /// <summary>
        /// Same as SetStatListItemLabel, but formats PotentialValue and writes it through the
        /// potential-option setter; SetPotentialItemInfo uses it for each potential row.
        /// </summary>
        public static void SetStatListItemPotential(StatListItem listItem, string label, IData data)
        {
            // ValueData 타입일 때
            ValueData valueData = data as ValueData;
            String valueText = "";
            var strategy = valueData.OptionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

            if (valueData.ValueType == EValueDataType.Integer)
            {
                EInteger enumValue = (EInteger)Enum.Parse(typeof(EInteger), data.Code);
                valueText = strategy.GetConvertValue(enumValue, valueData.PotentialValue);
            }
            else if (valueData.ValueType == EValueDataType.Percent)
            {
                EPercent enumValue = (EPercent)Enum.Parse(typeof(EPercent), data.Code);
                valueText = strategy.GetConvertValue(enumValue, valueData.PotentialValue);
            }
            else if (valueData.ValueType == EValueDataType.Permill)
            {
                EPermill enumValue = (EPermill)Enum.Parse(typeof(EPermill), data.Code);
                valueText = strategy.GetConvertValue(enumValue, valueData.PotentialValue);
            }
            listItem.SetContentsPotentialOption(label, valueText);
        }

        /// <summary>
        /// Returns false, with an empty description and remainCount 0, unless the table marks the
        /// item as tradeable, allows karma scissors and defines a scissors count. Otherwise it
        /// returns true with the localized count message; the count is returned separately.
        /// </summary>
        public static bool WriteDisposableBind(Logic.NFeature.Item item, BinaryFlyweight binaryFlyweight, out string description, out int remainCount)
        {
            BinaryFlyweight flyweight = binaryFlyweight;
            description = String.Empty;
            remainCount = 0;

            if (flyweight.Trade == false)
                return false;
            
            if (flyweight.Bind.KarmaScissors == false)
                return false;

            if (flyweight.KarmaScissorsCount.Null)
                return false;

            // An existing item reports its own remaining scissors count; without an item, the
            // table's MaxCount is shown.
            if (item != null)
                remainCount = item.Base.KarmaScissorsCount;
            else
                remainCount = flyweight.KarmaScissorsCount.MaxCount;

            Language.Static languageStatic = Language.Static.Instance;
            // The description is only the localized message; combining it with remainCount is left
            // to the caller.
            description = languageStatic.GetMessage("ItemInfoPopup_DisposableUnbindCount");

            return true;
        }

        public static bool WriteBindOption(Logic.NFeature.Item item, BinaryFlyweight binaryFlyweight, out string description)
        {
            Logic.NFeature.Item targetItem = item;

            string invokeText = String.Empty;
            string bindText = String.Empty;
            description = String.Empty;

            // If no table flyweight is passed, the item's own flyweight is used; with neither, the
            // method returns false.
            BinaryFlyweight flyweight = binaryFlyweight;
            
            // targetItem.Base.Flyweight로 부족하다면 target 넘겨줌.
            if (flyweight == null && item != null)
                flyweight = item.Base.Flyweight;

            if (flyweight == null)
                return false;

            // A TradeForStorage item returns true before any bind check, with description still
            // empty.
            if (item != null && item.Base.Bind == Logic.NFeature.NItem.Base.EBind.TradeForStorage)
            {
                return true;
            }

            bool isBind = flyweight.Bind.Bag;     // 현재는 결속 여부를 별도로 지정하지 않고 Bag 결속여부를 따름
            bool isBindSuit = flyweight.Bind.Suit;
            bool isBindTrade = flyweight.Bind.Trade;
            bool mustMaskBindOption = false;

            // The text is needed if any of the bag, suit or trade bind flags is set.
            mustMaskBindOption = mustMaskBindOption || isBind;
            mustMaskBindOption = mustMaskBindOption || isBindSuit;
            mustMaskBindOption = mustMaskBindOption || isBindTrade;

            // 전부 해당되지 않으면서 (소지품, 세트착용, 거래 여부 모두)
            // 거래가 가능하면
            if (mustMaskBindOption == false && flyweight.Trade == true)
                return false;

            // Reached only when some bind flag is set or the item can't be traded; every path from
            // here returns true.
            Language.Static language = Language.Static.Instance;
            ClientBinaryFlyweight itemFlyweight = flyweight.pair as ClientBinaryFlyweight;
            GradeFlyweight grade = null;

            if (itemFlyweight != null)
                grade = itemFlyweight.Equip.Grade;

            bool useColor = true;
            bool isBindFlag = false;
            // invokeText holds the "karma scissors can't be used" message when the table forbids
            // scissors or the item is sealed; it is appended after bindText at the end.
            bool isSealedMsg = false;

            // The bound and sealed flags come from the item itself; sealing is read only when the
            // table has equip data.
            if (targetItem != null)
            {
                isBindFlag = targetItem.Base.IsBind;
                if(flyweight.Equip.Null == false)
                    isSealedMsg = targetItem.Equip.IsSealed;
            }
 
            // 카르마가위를 못 받는 아이템이고
            // 칼라 사용 대상이라면 (결속/비결속 정보가 표기되었다면)
            if (flyweight.Bind.KarmaScissors == false && useColor)
                invokeText = language.GetMessage("ItemInfoPopup_Bind_NotUseKarmaScissors");

            // 봉인된 아이템이면 결속 불가 텍스트를 표기
            if (isSealedMsg)
                invokeText = language.GetMessage("ItemInfoPopup_Bind_NotUseKarmaScissors");

            //1. 이미 결속된 아이템일 경우 -> 결속 텍스트 생성
            //2. 결속 세트(해제 전까지 결속된채 게임을 이용하는 아이템)
            if (isBindFlag == true || isSealedMsg == true)
            {
                // An item that is already bound or sealed always gets the plain bind message,
                // whatever its table flags say.
                bindText = language.GetMessage("ItemInfoPopup_Bind");
            }
            else
            {
                //기본은 소지품 결속(해제 전까지 아이템 결속 종류에 따라 결속된 채 게임을 이용하는 아이템) 
                if (flyweight.Bind.Bag) 
                {
                    // For an item that is not yet bound, the table flags are checked in priority
                    // order Bag, then Trade, then Suit; if none is set, bindText stays empty here.
                    bindText = language.GetMessage("ItemInfoPopup_Bind");
                }
                else if (flyweight.Bind.Trade)
                {
                    bindText = language.GetMessage("ItemInfoPopup_Bind_Trade");
                }
                else if (flyweight.Bind.Suit)
                {
                    bindText = language.GetMessage("ItemInfoPopup_Bind_Suit");
                }

                // The item's own Trade bind state overrides the table-based choice.
                if (targetItem != null && targetItem.Base.Bind == Logic.NFeature.NItem.Base.EBind.Trade)
                {
                    bindText = language.GetMessage("ItemInfoPopup_Bind_Trade");
                }
            }

            // A non-tradeable item always shows the plain bind message, overriding every choice
            // above.
            if (flyweight.Trade == false)
            {
                bindText = language.GetMessage("ItemInfoPopup_Bind");
            }

            // For example, a tradeable, unbound item with only Bind.Suit set and scissors
            // disallowed gets the suit-bind message followed by the scissors message.
            description = bindText + invokeText;

            return true;
        }

        /// <summary>
        /// Builds period text from table data only. Infinite items, and any period type not handled
        /// below, return an empty string.
        /// </summary>
        public static string GetPeriodText(BinaryFlyweight itemFlyweight, PeriodFlyweight periodFlyweight)
        {
            string textPeriod = String.Empty;

            if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Infinite)
                return textPeriod;

            // 영구 항아리인 경우
            if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Fixed ||
                itemFlyweight.ePeriodEnableType == PeriodEnableType.EventFixed)
            {
                // The DateTime constructor throws ArgumentOutOfRangeException if the stored end
                // fields do not form a valid date and time.
                DateTime t = new DateTime(periodFlyweight.FixedData.EndYear.Value, periodFlyweight.FixedData.EndMonth.Value, periodFlyweight.FixedData.EndDay.Value,
                                              periodFlyweight.FixedData.EndHour.Value, periodFlyweight.FixedData.EndMinute.Value, periodFlyweight.FixedData.EndSecond.Value);

                //language string * int => 출력 순서가 다를 수 있으므로 string Concat 사용
                Language.Static language = Language.Static.Instance;
                string year = language.GetMessage("ItemInfoPopup_Period_EndText_Year");
                string month = language.GetMessage("ItemInfoPopup_Period_EndText_Month");
                string day = language.GetMessage("ItemInfoPopup_Period_EndText_Day");
                string hour = language.GetMessage("ItemInfoPopup_Period_EndText_Hour");
                string minute = language.GetMessage("ItemInfoPopup_Period_EndText_Min");
                string endText = language.GetMessage("ItemInfoPopup_Period_EndText");

                // The text is year, month, day, hour and minute, each number followed by its
                // localized unit, then the end message; seconds are not shown. String.Concat is
                // used so each number sits next to its own unit.
                textPeriod = String.Concat(periodFlyweight.FixedData.EndYear.Value,     year,
                                           periodFlyweight.FixedData.EndMonth.Value,    month,
                                           periodFlyweight.FixedData.EndDay.Value,      day,
                                           periodFlyweight.FixedData.EndHour.Value,     hour,
                                           periodFlyweight.FixedData.EndMinute.Value,   minute,
                                           endText);

            }
            // 유통기한을 가진 항아리인 경우
            else if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Inventory ||
                     itemFlyweight.ePeriodEnableType == PeriodEnableType.Suit      ||
                     itemFlyweight.ePeriodEnableType == PeriodEnableType.FirstUse)
            {
                // Term-based types start with a type-specific message for inventory, suit or
                // first-use periods.
                if(itemFlyweight.ePeriodEnableType == PeriodEnableType.Inventory)
                {
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_Inventory");
                    textPeriod += text;
                }
                else if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Suit)
                {
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_Suit");
                    textPeriod += text;
                }
                else if (itemFlyweight.ePeriodEnableType == PeriodEnableType.FirstUse)
                {
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_FirstUse");
                    textPeriod += text;
                }

                // Only positive term parts are added. Day 7, Hour 0, Minute 30 adds "7" with the
                // day unit and "30" with the minute unit, and skips the hour.
                if (periodFlyweight.TermDate.Day.Value > 0)
                {
                    // 일(日) 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod = textPeriod + periodFlyweight.TermDate.Day.Value + text;
                }

                if (periodFlyweight.TermDate.Hour.Value > 0)
                {
                    // 시간 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Hour_NotUse");
                    textPeriod = textPeriod + periodFlyweight.TermDate.Hour.Value + text;
                }

                if (periodFlyweight.TermDate.Minute.Value > 0)
                {
                    // 분 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod = textPeriod + periodFlyweight.TermDate.Minute.Value + text;
                }

                // If nothing was added, the empty text is returned without the trailing message.
                if (string.IsNullOrEmpty(textPeriod))
                    return textPeriod;

                {
                    // The trailing "not use" end message is added only after at least one piece of
                    // text.
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_NotUse");
                    textPeriod += text;
                }
            }

            return textPeriod;
        }

        /// <summary>
        /// Builds period text from a live item. Returns false for Infinite items or when nothing
        /// was produced, true otherwise. Unlike the table version, a nonzero TermDate picks the
        /// term format whatever the period type, and Inventory gets no prefix message here.
        /// </summary>
        public static bool GetPeriodText(Logic.NFeature.Item item, out string textPeriod)
        {
            textPeriod = String.Empty;

            var itemFlyweight = item.Base.Flyweight;
            
            if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Infinite)
                return false;
            
            var itemPeriod = item.Period;

            // A nonzero TermDate selects the relative term format; zero falls through to the
            // absolute EndTime format.
            if (itemPeriod.TermDate != 0) // 유통기한을 가진 항아리인 경우
            {
                if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Suit)
                {
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_NotEnable_Suit");
                    textPeriod += text;
                }
                else if (itemFlyweight.ePeriodEnableType == PeriodEnableType.FirstUse)
                {
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_NotEnable_FirstUse");
                    textPeriod += text;
                }

                // Day, hour and minute parts are added only when positive, as in the table
                // version.
                if (itemPeriod.TermDateDay > 0)
                {
                    // 일(日) 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod = textPeriod + itemPeriod.TermDateDay + text;
                }

                if (itemPeriod.TermDateHour > 0)
                {
                    // 시간 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Hour_NotUse");
                    textPeriod = textPeriod + itemPeriod.TermDateHour + text;
                }

                if (itemPeriod.TermDateMinute > 0)
                {
                    // 분 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod = textPeriod + itemPeriod.TermDateMinute + text;
                }

                // With no prefix and all term parts zero, the text is empty and the method returns
                // false without the end message.
                if (string.IsNullOrEmpty(textPeriod))
                    return false;

                string text2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                    .GetMessage("ItemInfoPopup_Period_EndText_NotUse");
                textPeriod = textPeriod + text2;
            }
            else
            {
                // 영구 항아리인 경우
                DateTime endDateTime = itemPeriod.EndTime;
                
                // Shows EndTime as year, month, day, hour and minute, each followed by its unit.
                // The hour uses the plain hour message instead of the Hour_NotUse one used by the
                // term branch, and the text ends with the normal end message.
                if (endDateTime.Year > 0)
                {
                    // 년 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Year");
                    textPeriod = textPeriod + endDateTime.Year + text;
                }

                if (endDateTime.Month >= 0)
                {
                    // 월 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Month");
                    textPeriod = textPeriod + endDateTime.Month + text;
                }

                if (endDateTime.Day >= 0)
                {
                    // 일(日) 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod = textPeriod + endDateTime.Day + text;
                }

                if (endDateTime.Hour >= 0)
                {
                    // 시간 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Hour");
                    textPeriod = textPeriod + endDateTime.Hour + text;
                }

                if (endDateTime.Minute >= 0)
                {
                    // 분 출력
                    string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                        .GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod = textPeriod + endDateTime.Minute + text;
                }

                // The empty check mirrors the term branch before the end message is added.
                if (string.IsNullOrEmpty(textPeriod))
                    return false;

                string text2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
                    .GetMessage("ItemInfoPopup_Period_EndText");
                textPeriod = textPeriod + text2;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the potential block for infoData's focus item and updates both valuation
        /// buttons. The item's bag list or suit slot is then refreshed, depending on where the item
        /// is. Does nothing when there is no focus item.
        /// </summary>
        public static void RefreshPotentialInfo(BaseEquip popup, CUIButton BtnValuation, CUIButton BtnValuationRetry, InfoData infoData)
        {
            Logic.NFeature.Item focusItem = infoData.FocusItem;

            if (focusItem == null)
                return;
            
            // Remove must run first, because SetPotentialItemInfo resets potentialStartIndex and
            // potentialCount. Without it, the old rows would stay and could no longer be found.
            RemovePotentialItemInfo(popup);
            SetPotentialItemInfo(popup, infoData);

            // Equipment without a potential definition sets the valuation button's state with
            // false, true. An item with valued potential disables valuation and enables retry. An
            // item with unvalued potential leaves both buttons as they are.
            if (focusItem.Base.Flyweight.Equip.Potential.Null)
            {
                BtnValuation.SetState(false, true);
            }

            // 확정 잠재능력 보유
            else if (focusItem.Equip.GetValued())
            {
                BtnValuation.Disable();

                BtnValuationRetry.Enable();
                BtnValuationRetry.SetState(true, true);
            }

            // Bag items only refresh the shown bag list; suit items need the slot, the suit tree
            // and the character visuals updated.
            if (Logic.Static.Entity.User.Bag.ItemTree.ContainsKey(focusItem.Base.ItemNo))
            {
                NTransactionSet.Bag.RefreshShownList();
            }
            else if (Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey(focusItem.Base.ItemNo))
            {
                // The slot is updated first, then the suit tree is synced, then resources are
                // updated for both the PC creature and the suit creature, each using the PC's
                // logic agent.
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Suit.UpdateSlot(focusItem);
                Logic.NPerform.NLogic.NProcess.Suit.SyncTree(Logic.Static.Entity.User.Property.Suit);
                NGameProcess.NCreature.Character.UpdateCreatureResource(field.PC.Creature, field.PC.LogicAgent);
                NGameProcess.NCreature.Character.UpdateCreatureResource(field.Suit.Creature, field.PC.LogicAgent);
            }
        }

        /// <summary>
        /// Removes the rows the last SetPotentialItemInfo added and resets the counters; with a
        /// count of 0 it removes nothing.
        /// </summary>
        private static void RemovePotentialItemInfo(BaseEquip popup)
        {
            for (int count = 0; count < popup.potentialCount; count++)
            {
                // Each removal shifts the following rows up, so removing at the same index
                // potentialCount times clears a block of that many rows starting at
                // potentialStartIndex.
                popup.StatList.Remove(popup.potentialStartIndex, true);
            }

            popup.potentialCount = 0;
            popup.potentialStartIndex = 0;
        }
        
        /// <summary>
        /// Adds the potential section at the end of the stat list. It starts with a divider row,
        /// then a grade-colored title row. Unvalued potential adds one sealed-notice row; valued
        /// potential adds one row per option with a nonzero potential value, in potential tree
        /// order. Each added row increments potentialCount so the section can be removed later.
        /// </summary>
        public static void SetPotentialItemInfo(BaseEquip popup, InfoData infoData)
        {
            if (infoData.FocusItem == null)
                return;

            // The stack count comes from the normal part if present, otherwise from the equip
            // part, otherwise it is 1; it is passed to ReadInfo.
            int stackCount = 1;
            if (infoData.FocusItem.Normal != null)
                stackCount = infoData.FocusItem.Normal.StackCount;
            else if(infoData.FocusItem.Equip != null)
                stackCount = infoData.FocusItem.Equip.Count;

            ItemInfo infoPopup = EquipInfo.ReadInfo(infoData.FocusItem, stackCount);
            // Non-equipment items, and equipment with no potential code, add no rows and leave the
            // counters untouched.
            if (infoPopup.Item.Base.Flyweight.Equip.Null)
                return;
            
            //잠재능력 표기를 위해 잠재 옵션이 없는 장비는 종료.
            if(infoPopup.Item.Base.Flyweight.Equip.Potential.CodeRef == null)
                return;

            // 항상 마지막에 들어옴.
            popup.potentialCount = 0;
            popup.potentialStartIndex = 0;
            // 잠재능력 타이틀 출력
            Vector2 titleTerm = new Vector2(0f, 30f);
            // The divider row is added first; its index becomes the start of the block that
            // RemovePotentialItemInfo deletes.
            var titleListItem = popup.StatList.Add(new ListItem(titleTerm), false) as StatListItem; // 상태목록
            titleListItem.DrawLine();
            // If the list held 12 rows, the divider is row 12 after Add, so potentialStartIndex is
            // 12 and potentialCount becomes 1.
            popup.potentialStartIndex = popup.StatList.Count - 1;
            popup.potentialCount++;

            // 미확정 잠재능력이라면 옵션 정보를 출력하지 않는다.
            if (infoPopup.Item.Equip.GetValued() == false)
            {
                // The title color defaults to the base option color and is replaced by the item
                // grade's color when the grade is set.
                Color gradeColor = NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE;
                var itemFlyweight = infoPopup.Flyweight.pair as ClientBinaryFlyweight;

                if (itemFlyweight.Equip.Grade != null)
                    gradeColor = itemFlyweight.Equip.Grade.ColorRef.Flyweight.Color;

                // 타이틀 추가
                Vector2 potentialTitleTerm = new Vector2(0f, 30f);
                var statusListItem = popup.StatList.Add(new ListItem(potentialTitleTerm), false) as StatListItem; // 상태목록
                string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfo_PotentialOptionTitle");
                Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type potentialType = (Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type)infoPopup.Item.Equip.GetPotentialGrade();
                // The title row also gets the potential grade, cast from the item's
                // GetPotentialGrade value.
                statusListItem.SetContentsPotentialTitle(title, gradeColor, potentialType);
                popup.StatList.Sort();
                popup.potentialCount++;

                // 미확정 명시 추가
                Vector2 unevaluatedTitleTerm = new Vector2(0f, 30f);
                // The unvalued branch adds the sealed notice as its third row, so potentialCount
                // ends at 3.
                var uneveluatedItem = popup.StatList.Add(new ListItem(unevaluatedTitleTerm), false) as StatListItem; // 상태목록
                string myLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIItemInfoPopup_Potential_Sealed");
                uneveluatedItem.SetContentsPotentialUnvalued(myLanguage);
                popup.StatList.Sort();
                popup.potentialCount++;
                // Returns before any option rows, so unvalued potential values are never shown.
                return; // 종료
            }
            

            // The valued branch repeats the grade-colored title, then lists the options.
            Color gradeColorValued = NGameObject.NControl.ItemInfoPopup.COLOR_OPTION_BASE;
            var itemFlyweightToValued = infoPopup.Flyweight.pair as ClientBinaryFlyweight;

            if (itemFlyweightToValued.Equip.Grade != null)
                gradeColorValued = itemFlyweightToValued.Equip.Grade.ColorRef.Flyweight.Color;

            // 타이틀 추가            
            Vector2 potentialTitleTermValued = new Vector2(0f, 30f);
            var statusListItemValued = popup.StatList.Add(new ListItem(potentialTitleTermValued), false) as StatListItem; // 상태목록
            string titleValued = Language.Static.Instance.GetMessage("ItemInfo_PotentialOptionTitle");
            Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type potentialTypeValued = (Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type)infoPopup.Item.Equip.GetPotentialGrade();
            statusListItemValued.SetContentsPotentialTitle(titleValued, gradeColorValued, potentialTypeValued);
            popup.StatList.Sort();
            popup.potentialCount++;

            // 잠재능력 정렬용 탐색
            var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
            // Potential entries are keyed by the PotentialSortKey that WriteOption stored, so
            // their display order follows PotentialOptionTree.
            var potentialDictionary = new Dictionary<int, ValueData>();
            foreach (KeyValuePair<string, IData> pair in infoPopup.NewTree)
            {
                string key = pair.Key;
                IData data = pair.Value;

                if (data.Type != EDataType.Value)
                    continue;

                ValueData convertValueData = data as ValueData;
                // Only value entries with a nonzero potential value are shown.
                if (convertValueData.PotentialValue == 0)
                    continue;

                // Dictionary.Add throws ArgumentException on a duplicate key, so each shown entry
                // needs a distinct PotentialSortKey.
                potentialDictionary.Add(convertValueData.PotentialSortKey, convertValueData);
            }

            // Ascending key order lists the rows in the same order as the item's potential tree.
            var potentialDictionarySorted = potentialDictionary.OrderBy(x => x.Key);
            foreach (KeyValuePair<int, ValueData> pair in potentialDictionarySorted)
            {
                var data = pair.Value;
                // The row label is the label text of the option-label flyweight found by the
                // entry's code.
                var labelFlyweight = container.Search(data.Code) as OptionLabelFlyweight;

                // 리스트에 표기
                Vector2 dataTerm = new Vector2(0f, 30f);
                var listItem = popup.StatList.Add(new ListItem(dataTerm), false) as StatListItem; // 상태목록
                // The count is incremented for each option row so removal covers them all.
                popup.potentialCount++;

                SetStatListItemPotential(listItem, labelFlyweight.Label.Value, data);
            }

            // The list is sorted once more after all option rows are added.
            popup.StatList.Sort();
        }
    }
}
