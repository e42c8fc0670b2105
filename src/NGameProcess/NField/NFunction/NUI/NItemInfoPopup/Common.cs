/*
 * Turns item option tables and item state into the rows and texts of the item info popup.
 * WriteOption walks every integer, percent, permill and boolean option code. For each code it
 * packs the base, additional, potential and label amounts into a ValueData or DescriptionData and
 * hands it to the ItemInfo. The SetStatListItem* methods later read those records back, format
 * them through each label's number-format strategy, and fill a StatListItem row. The remaining
 * helpers build localized texts for binding, karma scissors, expiry and event purchase limits.
 * Each returns false or empty strings when there is nothing to show.
 */
namespace NGameProcess.NField.NFunction.NUI.NItemInfoPopup
{
    using Logic.NFeature.NProperty.NBattler;
    using Option = Logic.NFeature.NProperty.NBattler.Option;
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
    using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
    using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
    using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
    using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
    using NGameObject.NControl;
    using NGameObject.NControl.NItemInfoPopup;
    using NGameObject.NObject.NField.NControl.NItemInfoPopup;
    using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
    using NGameProcess.NStatic.NFunction;
    using System;
    using UnityEngine;
    using IData = NGameObject.NObject.NField.NControl.NItemInfoPopup.IData;

    /// <summary>
    /// Stateless helpers; every method works only on its arguments and on static table and language
    /// singletons.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Writes one ValueData per numeric option code and one DescriptionData per boolean option
        /// that is set, into info, then returns the same info instance. The four Option arguments
        /// are read in parallel: option gives the base amount, additional the extended amount,
        /// potential the potential amount and label the label amount of each code. All four must be
        /// non-null.
        /// </summary>
        public static ItemInfo WriteOption(
            ItemInfo info, Option option, Option additional, Option potential, Option label)
        {
            // Option label table, looked up by the option enum's member name to find the display
            // settings for each code.
            var itemLabelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            foreach (EInteger value in Enum.GetValues(typeof(EInteger)))
            {
                // __MAX__ is the count sentinel of the enum, not a real option, so no row is
                // written for it.
                if (value.Equals(EInteger.__MAX__))
                {
                    continue;
                }

                // The same enum member indexes all four sources, so the row carries matching base,
                // extended, potential and label amounts for one code.
                var baseValue = option.GetInteger(value);
                var extendValue = additional.GetInteger(value);
                var potentialValue = potential.GetInteger(value);
                var labelValue = label.GetInteger(value);

                // The lookup key is the enum member name as text, so label table codes must match
                // the enum names exactly.
                var flyweight = itemLabelContainer.SearchCode(value.ToString());

                // The `as` cast yields null when the pair is not the client item flyweight type;
                // null is then passed into ValueData unchanged.
                var flyweightBf = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // Stays 0 when there is no concrete item (for example a shop preview), so such
                // rows carry no potential order.
                var potentialSortKey = 0;

                if (info.Item != null)
                {
                    // Counts entries of the potential tree up to and including the first one whose
                    // code matches this value, giving a 1-based position. Example: entries A
                    // (Integer, code X), B (Percent), C (Integer, code Y) give key 1 for X and 3
                    // for Y. A code with no matching entry ends with the full entry count, here 3.
                    foreach (var pair in info.Item.Equip.PotentialOptionTree)
                    {
                        potentialSortKey++;

                        var index = pair.Key;
                        var optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container
                            .SearchIndex(index);

                        // Only entries of the integer sort type are compared here. Entries of
                        // other types still count toward the position because the increment runs
                        // first.
                        if (optionFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                        {
                            continue;
                        }

                        // Enum.Parse throws when the table code is not a member name of EInteger,
                        // so every integer-typed option code must exist in that enum.
                        var numericType = (EInteger)Enum.Parse(typeof(EInteger), optionFlyweight.Code.Value);
                        if (value != numericType)
                        {
                            continue;
                        }

                        // Stops at the first match so potentialSortKey holds that entry's
                        // position.
                        break;
                    }
                }

                var code = value.ToString();
                // The code string stored here is parsed back into the enum by the SetStatListItem*
                // methods, so it must stay the plain member name.
                var valueData = new ValueData(
                    code, flyweightBf, flyweight, baseValue, extendValue, potentialValue, labelValue,
                    EValueDataType.Integer)
                {
                    PotentialSortKey = potentialSortKey,
                };

                info.Write(valueData, false);
            }

            // Same steps as the integer loop, for percent options; the amounts are taken as
            // RawValue rather than the wrapped percent type.
            foreach (EPercent value in Enum.GetValues(typeof(EPercent)))
            {
                if (value.Equals(EPercent.__MAX__))
                {
                    continue;
                }

                // RawValue is the unscaled stored number; any scaling for display is left to the
                // label's format strategy when the row is drawn.
                var baseValue = option.GetPercent(value).RawValue;
                var extendValue = additional.GetPercent(value).RawValue;
                var potentialValue = potential.GetPercent(value).RawValue;
                var labelValue = label.GetPercent(value).RawValue;

                var flyweight = itemLabelContainer.SearchCode(value.ToString());

                var flyweightBf = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                var potentialSortKey = 0;

                if (info.Item != null)
                {
                    foreach (var pair in info.Item.Equip.PotentialOptionTree)
                    {
                        potentialSortKey++;

                        var index = pair.Key;
                        var optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container
                            .SearchIndex(index);

                        // Only percent-typed potential entries can match here, though all entries
                        // still advance the position counter.
                        if (optionFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                        {
                            continue;
                        }

                        var numericType = (EPercent)Enum.Parse(typeof(EPercent), optionFlyweight.Code.Value);
                        if (value != numericType)
                        {
                            continue;
                        }

                        break;
                    }
                }

                var code = value.ToString();
                var valueData = new ValueData(
                    code, flyweightBf, flyweight, baseValue, extendValue, potentialValue, labelValue,
                    EValueDataType.Percent)
                {
                    PotentialSortKey = potentialSortKey
                };

                info.Write(valueData, false);
            }

            // Same steps again for permill options, matched against permill-typed potential
            // entries.
            foreach (EPermill value in Enum.GetValues(typeof(EPermill)))
            {
                if (value.Equals(EPermill.__MAX__))
                {
                    continue;
                }

                var baseValue = option.GetPermill(value).RawValue;
                var extendValue = additional.GetPermill(value).RawValue;
                var potentialValue = potential.GetPermill(value).RawValue;
                var labelValue = label.GetPermill(value).RawValue;

                var flyweight = itemLabelContainer.SearchCode(value.ToString());

                var flyweightBf = info.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                var potentialSortKey = 0;

                if (info.Item != null)
                {
                    foreach (var pair in info.Item.Equip.PotentialOptionTree)
                    {
                        potentialSortKey++;

                        var index = pair.Key;
                        var optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container
                            .SearchIndex(index);

                        if (optionFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                        {
                            continue;
                        }

                        var numericType = (EPermill)Enum.Parse(typeof(EPermill), optionFlyweight.Code.Value);
                        if (value != numericType)
                        {
                            continue;
                        }

                        break;
                    }
                }

                var code = value.ToString();
                var valueData = new ValueData(
                    code, flyweightBf, flyweight, baseValue, extendValue, potentialValue, labelValue,
                    EValueDataType.Permill)
                {
                    PotentialSortKey = potentialSortKey
                };

                info.Write(valueData, false);
            }

            // Boolean options carry no amount; only the base option is consulted, and a row is
            // written only when it is true.
            foreach (EBoolean value in Enum.GetValues(typeof(EBoolean)))
            {
                if (value.Equals(EBoolean.__MAX__))
                {
                    continue;
                }

                var baseValue = option.GetBoolean(value);

                // A false flag adds nothing, so an item without the flag shows no line for it.
                if (baseValue == false)
                {
                    continue;
                }

                var flyweight = itemLabelContainer.SearchCode(value.ToString());

                var code = value.ToString();
                // Written as NormalInfo, so SetStatListItem colours it with the base option
                // colour.
                var descriptionData = new DescriptionData(code, EDescriptionDataType.NormalInfo);
                info.Write(descriptionData, false);
            }

            // info is modified in place; the return value lets callers chain the call.
            return info;
        }

        /// <summary>
        /// Fills one popup row from a record written by WriteOption or elsewhere. A description
        /// record shows only its label, coloured by description type. A value record shows the
        /// combined amount, an optional "( base + extend )" breakdown and, when isCompared is true,
        /// an arrow with the size of the difference. color is prefixed to the value text as-is, for
        /// use with colour tags.
        /// </summary>
        public static void SetStatListItem( StatListItem listItem, string label, IData data, bool isCompared,
                                            bool                        useColorTag = false, string color = "")
        {
            // Description rows put all text into the label and leave the value, style and compare
            // fields empty.
            if (data.Type == EDataType.Description)
            {
                var descriptionData = data as DescriptionData;
                listItem.SetContents(label, string.Empty, string.Empty, string.Empty, useColorTag);
                // With colour tags the label text is expected to carry its own colour, so the
                // label colour is not overwritten.
                if (useColorTag == true)
                {
                    return;
                }

                if (descriptionData.DescriptionType == EDescriptionDataType.NormalInfo)
                {
                    listItem.Label.SetColor(ItemInfoPopup.COLOR_OPTION_BASE);
                }
                else if (descriptionData.DescriptionType == EDescriptionDataType.SpecialInfo)
                {
                    listItem.Label.SetColor(ItemInfoPopup.COLOR_OPTION_SPECIAL);
                }
                else if (descriptionData.DescriptionType == EDescriptionDataType.Parts)
                {
                    listItem.Label.SetColor(ItemInfoPopup.COLOR_OPTION_BASE);
                }
                else if (descriptionData.DescriptionType == EDescriptionDataType.SuccessUpgrade)
                {
                    // SuccessUpgrade uses a fixed RGB colour instead of one of the popup colour
                    // constants. Other description types leave the label colour unchanged.
                    listItem.Label.SetColor(new Color(0.95686275f, 0.22352941f, 0));
                }

                return;
            }

            // Records of any type other than Description or Value leave the row untouched.
            if (data.Type == EDataType.Value)
            {
                var valueData = data as ValueData;

                var style    = string.Empty;
                var value    = string.Empty;
                var compared = string.Empty;

                var baseValueText    = string.Empty;
                var extendValueText  = string.Empty;
                var combineValueText = string.Empty;
                var comparedText     = string.Empty;

                // The label's number-format strategy decides how a raw amount becomes text for
                // each option type. The same strategy formats the combined, base, extended and
                // compared amounts so they read alike.
                var format = valueData.OptionLabelFlyweight.UINumberFormat.Value as IStrategy;
                if (valueData.ValueType == EValueDataType.Integer)
                {
                    // The stored code is parsed back into the enum matching ValueType; a code from
                    // another enum would make Enum.Parse throw.
                    var type = (EInteger)Enum.Parse(typeof(EInteger), data.Code);
                    combineValueText = format.GetConvertValue(type, valueData.CombineValue);
                    baseValueText    = format.GetConvertValue(type, valueData.BaseValue);
                    extendValueText  = format.GetConvertValue(type, valueData.ExtendValue);

                    // The sign is dropped here because the direction is shown separately by the ▲
                    // or ▼ prefix below.
                    var compareValue = Mathf.Abs(valueData.ComparedValue);
                    comparedText = format.GetConvertValue(type, compareValue);
                }
                else if (valueData.ValueType == EValueDataType.Percent)
                {
                    var type = (EPercent)Enum.Parse(typeof(EPercent), data.Code);
                    combineValueText = format.GetConvertValue(type, valueData.CombineValue);
                    baseValueText    = format.GetConvertValue(type, valueData.BaseValue);
                    extendValueText  = format.GetConvertValue(type, valueData.ExtendValue);

                    var compareValue = Mathf.Abs(valueData.ComparedValue);
                    comparedText = format.GetConvertValue(type, compareValue);
                }
                else if (valueData.ValueType == EValueDataType.Permill)
                {
                    var type = (EPermill)Enum.Parse(typeof(EPermill), data.Code);
                    combineValueText = format.GetConvertValue(type, valueData.CombineValue);
                    baseValueText    = format.GetConvertValue(type, valueData.BaseValue);
                    extendValueText  = format.GetConvertValue(type, valueData.ExtendValue);

                    var compareValue = Mathf.Abs(valueData.ComparedValue);
                    comparedText = format.GetConvertValue(type, compareValue);
                }

                value = combineValueText;

                // The breakdown appears only when there is an extended amount. Example: base text
                // 10 and extended text 5 give the style "( 10 + 5 )" and switch the option colour
                // to the special colour.
                if (valueData.ExtendValue != 0)
                {
                    style = "( " + baseValueText + " + " + extendValueText + " )";
                    listItem.Option.SetColor(ItemInfoPopup.COLOR_OPTION_SPECIAL);
                }

                if (isCompared == true)
                {
                    // A zero difference counts as an increase and shows ▲ with the up colour.
                    var prefix = valueData.ComparedValue >= 0 ? "▲" : "▼";
                    compared = "(" + prefix + comparedText + ")";

                    if (valueData.ComparedValue >= 0)
                    {
                        listItem.ComparedOption.SetColor(ItemInfoPopup.COLOR_OPTION_COMPARE_UP);
                    }
                    else
                    {
                        listItem.ComparedOption.SetColor(ItemInfoPopup.COLOR_OPTION_COMPARE_DOWN);
                    }
                }

                // value holds only the combined text; the base and extended parts reach the row
                // only through style.
                listItem.SetContents(label, color+value, style, compared, useColorTag);
            }
        }

        /// <summary>
        /// Fills a row with the label amount of a value record, formatted by its label's strategy.
        /// </summary>
        public static void SetStatListItemLabel(StatListItem listItem, string label, IData data)
        {
            // Only ValueData is supported: for any other IData the cast gives null and the next
            // member access throws.
            var valueData = data as ValueData;

            var value = string.Empty;

            var format = valueData.OptionLabelFlyweight.UINumberFormat.Value as IStrategy;
            // An unknown ValueType leaves value empty, so the row shows the label with no amount.
            if (valueData.ValueType == EValueDataType.Integer)
            {
                var type = (EInteger)Enum.Parse(typeof(EInteger), data.Code);
                value = format.GetConvertValue(type, valueData.LabelValue);
            }
            else if (valueData.ValueType == EValueDataType.Percent)
            {
                var type = (EPercent)Enum.Parse(typeof(EPercent), data.Code);
                value = format.GetConvertValue(type, valueData.LabelValue);
            }
            else if (valueData.ValueType == EValueDataType.Permill)
            {
                var type = (EPermill)Enum.Parse(typeof(EPermill), data.Code);
                value = format.GetConvertValue(type, valueData.LabelValue);
            }

            listItem.SetContentsLabelOption(label, value);
        }

        /// <summary>
        /// Shows a label with an empty value through the pet-specific row setter.
        /// </summary>
        public static void SetStatListItemOnlyLabel(StatListItem listItem, string label)
        {
            listItem.SetContentsLabelOption_pet(label, string.Empty);
        }

        /// <summary>
        /// Same as SetStatListItemLabel but formats the potential amount and uses the potential row
        /// setter. A non-ValueData record fails the same way.
        /// </summary>
        public static void SetStatListItemPotential(StatListItem listItem, string label, IData data)
        {
            var valueData = data as ValueData;

            var value = string.Empty;

            var format = valueData.OptionLabelFlyweight.UINumberFormat.Value as IStrategy;
            if (valueData.ValueType == EValueDataType.Integer)
            {
                var type = (EInteger)Enum.Parse(typeof(EInteger), data.Code);
                value = format.GetConvertValue(type, valueData.PotentialValue);
            }
            else if (valueData.ValueType == EValueDataType.Percent)
            {
                var type = (EPercent)Enum.Parse(typeof(EPercent), data.Code);
                value = format.GetConvertValue(type, valueData.PotentialValue);
            }
            else if (valueData.ValueType == EValueDataType.Permill)
            {
                var type = (EPermill)Enum.Parse(typeof(EPermill), data.Code);
                value = format.GetConvertValue(type, valueData.PotentialValue);
            }

            listItem.SetContentsPotentialOption(label, value);
        }

        /// <summary>
        /// Reports whether the "disposable unbind" line applies and how many uses remain. It
        /// returns false, with empty description and remainCount 0, unless the item is tradable,
        /// allows karma scissors and has a karma scissors count entry. binaryFlyweight must be
        /// non-null.
        /// </summary>
        public static bool WriteDisposableBind( Logic.NFeature.Item item,
                                                BinaryFlyweight binaryFlyweight,
                                                out string description, out int remainCount)
        {
            var flyweight = binaryFlyweight;
            description = string.Empty;
            remainCount = 0;

            if (flyweight.Trade == false)
            {
                return false;
            }

            if (flyweight.Bind.KarmaScissors == false)
            {
                return false;
            }

            if (flyweight.KarmaScissorsCount.Null == true)
            {
                return false;
            }

            // A concrete item reports its own remaining count; without one, such as in a preview,
            // the table's maximum count is shown instead.
            if (item != null)
            {
                remainCount = item.Base.KarmaScissorsCount;
            }
            else
            {
                remainCount = flyweight.KarmaScissorsCount.MaxCount;
            }

            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            {
                // The description is a fixed localized message; remainCount is returned separately
                // for the caller to display.
                description = language.GetMessage("ItemInfoPopup_DisposableUnbindCount");
            }

            return true;
        }

        /// <summary>
        /// Builds the binding text as a bind part followed by a karma scissors part. It returns
        /// false when no flyweight can be found, or when the item is tradable and has no bind flag.
        /// When item is null, only table flags are used. When binaryFlyweight is null, the item's
        /// own flyweight is used.
        /// </summary>
        public static bool WriteBindOption(Logic.NFeature.Item item, BinaryFlyweight binaryFlyweight, out string description)
        {
            var   rawItem                = item;
            var   bindDescription        = string.Empty;
            var   equipSealedDescription = string.Empty;
            description = string.Empty;

            var flyweight = binaryFlyweight;
            if (flyweight == null && item != null)
            {
                flyweight = item.Base.Flyweight;
            }

            if (flyweight == null)
            {
                return false;
            }

            // Items bound as TradeForStorage skip all flag checks and always get both the "not
            // trade/auction" and the "cannot use karma scissors" messages.
            if (item != null && item.Base.Bind == Logic.NFeature.NItem.Base.EBind.TradeForStorage)
            {
                bindDescription        = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Bind_Not_Trade_Auction");
                equipSealedDescription = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Bind_NotUseKarmaScissors");
                description            = bindDescription + equipSealedDescription;
                return true;
            }

            // isBind is true when any of the bag, suit or trade bind flags is set.
            var bag  = flyweight.Bind.Bag;
            var suit = flyweight.Bind.Suit;
            var trade = flyweight.Bind.Trade;
            var isBind = false;
            isBind = isBind || bag;
            isBind = isBind || suit;
            isBind = isBind || trade;

            // A freely tradable item with no bind flag needs no binding line at all.
            if (isBind == false && flyweight.Trade == true)
            {
                return false;
            }

            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            var flyweightBf = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = null;
            if (flyweightBf != null)
            {
                grade = flyweightBf.Equip.Grade;
            }

            var gradeAble        = true;
            var itemBinded       = false;
            var itemSealedEquipt = false;
            // Actual item state; both values stay false for previews. The sealed state is read
            // only when the table has equip data for this item.
            if (rawItem != null)
            {
                itemBinded = rawItem.Base.IsBind;
                if (flyweight.Equip.Null == false)
                {
                    itemSealedEquipt = rawItem.Equip.IsSealed;
                }
            }

            // gradeAble is never changed from true, so this line is added whenever the table
            // forbids karma scissors.
            if (flyweight.Bind.KarmaScissors == false && gradeAble == true)
            {
                equipSealedDescription = language.GetMessage("ItemInfoPopup_Bind_NotUseKarmaScissors");
            }

            // A sealed equipped item also gets the karma scissors restriction, even if the table
            // allows scissors.
            if (itemSealedEquipt == true)
            {
                equipSealedDescription = language.GetMessage("ItemInfoPopup_Bind_NotUseKarmaScissors");
            }

            // An item already bound or sealed shows the plain bound text regardless of which bind
            // flag the table sets.
            if (itemBinded == true || itemSealedEquipt == true)
            {
                bindDescription = language.GetMessage("ItemInfoPopup_Bind");
            }
            else
            {
                // For unbound items the table flags are checked in the order bag, trade, suit, and
                // the first flag that is set picks the text.
                if (flyweight.Bind.Bag == true)
                {
                    bindDescription = language.GetMessage("ItemInfoPopup_Bind");
                }

                else if (flyweight.Bind.Trade == true)
                {
                    bindDescription = language.GetMessage("ItemInfoPopup_Bind_Trade");
                }

                else if (flyweight.Bind.Suit == true)
                {
                    bindDescription = language.GetMessage("ItemInfoPopup_Bind_Suit");
                }

                // An item whose actual bind state is Trade overrides the table-based choice with
                // the trade-bind text.
                if (rawItem != null && rawItem.Base.Bind == Logic.NFeature.NItem.Base.EBind.Trade)
                {
                    bindDescription = language.GetMessage("ItemInfoPopup_Bind_Trade");
                }
            }

            // Non-tradable items always end with the plain bound text, overriding every earlier
            // choice. This also covers the case where no bind flag was set.
            if (flyweight.Trade == false)
            {
                bindDescription = language.GetMessage("ItemInfoPopup_Bind");
            }

            // The bind part always comes first; either part may be empty.
            description = bindDescription + equipSealedDescription;
            return true;
        }

        /// <summary>
        /// Builds the expiry text for an item, returning false for items of infinite period or when
        /// no part of the text was produced. A non-zero TermDate describes a remaining duration,
        /// built from days, hours and minutes. Otherwise the text shows an absolute end time built
        /// from year, month, day, hour and minute. Each number is followed by its localized unit.
        /// </summary>
        public static bool GetExpireRemainDesc(Logic.NFeature.Item item, out string textPeriod)
        {
            textPeriod = string.Empty;
            var flyweight = item.Base.Flyweight;
            if (flyweight.ePeriodEnableType == Logic.NTable.NFlyweight.NItem.Item.PeriodEnableType.Infinite)
            {
                return false;
            }

            var period = item.Period;
            // Suit and FirstUse periods first get a "not yet enabled" prefix; other period types
            // get none.
            if (period.TermDate != 0)
            {
                if (flyweight.ePeriodEnableType == Logic.NTable.NFlyweight.NItem.Item.PeriodEnableType.Suit)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_Suit");
                    textPeriod += message;
                }
                else if (flyweight.ePeriodEnableType == Logic.NTable.NFlyweight.NItem.Item.PeriodEnableType.FirstUse)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_FirstUse");
                    textPeriod += message;
                }

                // Parts of zero are skipped. Example: 2 days, 0 hours and 30 minutes produce only
                // the day and minute parts, each number followed by its unit message.
                if (period.TermDateDay > 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod += period.TermDateDay + message;
                }

                if (period.TermDateHour > 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Hour_NotUse");
                    textPeriod += period.TermDateHour + message;
                }

                if (period.TermDateMinute > 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod += period.TermDateMinute + message;
                }

                // Checked before the closing message is added, so the closing text never appears
                // alone.
                if (string.IsNullOrEmpty(textPeriod) == true)
                {
                    return false;
                }

                {
                    // The closing message of the duration form differs from the one used for the
                    // end-time form below.
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_NotUse");
                    textPeriod += message;
                }
            }
            else
            {
                // Only the year needs to be positive; month, day, hour and minute are appended
                // whenever they are not negative, so a zero is still printed.
                var endTime = period.EndTime;
                if (endTime.Year > 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Year");
                    textPeriod += endTime.Year + message;
                }

                if (endTime.Month >= 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Month");
                    textPeriod += endTime.Month + message;
                }

                if (endTime.Day >= 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod += endTime.Day + message;
                }

                if (endTime.Hour >= 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Hour");
                    textPeriod += endTime.Hour + message;
                }

                if (endTime.Minute >= 0)
                {
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod += endTime.Minute + message;
                }

                if (string.IsNullOrEmpty(textPeriod) == true)
                {
                    return false;
                }

                {
                    // Closing message of the end-time form, appended after all date parts.
                    var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText");
                    textPeriod += message;
                }
            }

            return true;
        }

        /// <summary>
        /// Shop variant: the period text comes from the shared period formatter using the entry's
        /// item code and period. It returns false only for a null entry.
        /// </summary>
        public static bool GetExpireRemainDesc( Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight,
                                                out string                                            textPeriod)
        {
            textPeriod = string.Empty;
            if (shopItemFlyweight == null)
            {
                return false;
            }

            textPeriod = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(shopItemFlyweight.ItemCode, shopItemFlyweight.Period);
            return true;
        }

        /// <summary>
        /// Store product variant of the same lookup, with the same null handling.
        /// </summary>
        public static bool GetExpireRemainDesc( Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight,
                                                out string                                           textPeriod)
        {
            textPeriod = string.Empty;
            if (productListFlyweight == null)
            {
                return false;
            }

            textPeriod = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(productListFlyweight.ItemCode, productListFlyweight.Period);
            return true;
        }

        public static void SetButtonStateRelatedExpire(Logic.NFeature.Item item, EquipInfoPopupSet popupSet)
        {
            if (item.Period.IsExpire == false)
            {
                return;
            }

            var dropButton = popupSet.DropButton;
            if (dropButton.gameObject.activeInHierarchy == false)
            {
                return;
            }
        }
        /// <summary>
        /// Builds the two purchase-limit texts for a shop entry. remainMessage shows the uses left,
        /// and totalMessage shows the limit per account or per character. Both stay empty when the
        /// entry has no limit. shopItemFlyweight must be non-null.
        /// </summary>
        public static void SetEventCountLimit( Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item 
                                                                        shopItemFlyweight,
                                               out string               remainMessage,
                                               out string               totalMessage)
        {
            remainMessage = string.Empty;
            totalMessage  = string.Empty;

            if (shopItemFlyweight.EventCountLimit.Null == true)
            {
                return;
            }

            // remain starts as the count reported by EventCountLimit.GetCount and becomes what is
            // left of total, never below zero. Example: total 5 and a count of 2 give 3; a count
            // of 7 gives 0.
            var total  = shopItemFlyweight.EventCountLimit.Count.Value;
            var remain = EventCountLimit.GetCount(shopItemFlyweight.EventCountLimit.Code.Flyweight);
            remain = Math.Max(0, total - remain);

            remainMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_DescEventCountLimit");
            // The localized message is a format string whose first placeholder receives the
            // number.
            remainMessage = string.Format(remainMessage, remain);

            totalMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_DescEventCountLimit_Account");
            // The account wording is the default; only limits marked per character switch to the
            // character wording.
            if (shopItemFlyweight.EventCountLimit.Code.Flyweight.eUser == Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.EUser.Character)
            {
                totalMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_DescEventCountLimit_Character");
            }

            totalMessage = string.Format(totalMessage, total);
        }

        /// <summary>
        /// Store product variant of the shop version, with the same empty-when-unlimited behaviour
        /// and the same clamp of the remaining count at zero.
        /// </summary>
        public static void SetEventCountLimit(Logic.NTable.NFlyweight.NStore.ProductList.Flyweight 
                                                                                 productListFlyweight,
                                              out string                         remainMessage,
                                              out string                         totalMessage)
        {
            remainMessage = string.Empty;
            totalMessage = string.Empty;

            if (productListFlyweight.EventCountLimit.Null == true)
            {
                return;
            }

            var total = productListFlyweight.EventCountLimit.Count.Value;
            var remain = EventCountLimit.GetCount(productListFlyweight.EventCountLimit.Code.Flyweight);
            remain = Math.Max(0, total - remain);

            remainMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_DescEventCountLimit");
            remainMessage = string.Format(remainMessage, remain);

            totalMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_DescEventCountLimit_Account");
            if (productListFlyweight.EventCountLimit.Code.Flyweight.eUser == Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.EUser.Character)
            {
                totalMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_DescEventCountLimit_Character");
            }

            totalMessage = string.Format(totalMessage, total);
        }
    }
}
