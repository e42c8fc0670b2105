/*
 * Renders one ability row as a label plus up to three right-hand texts: the option value, a
 * base-plus-extra breakdown, and a change marker against a compared item. The option-data overload
 * picks colors and builds these strings, then hands them to the string overload. The string
 * overload sets each text and places the three value texts leftward from the compared text by the
 * widths they take. SetDescription_ResizeHeight is a separate path that lets the label grow and
 * matches the parent collider's height to it.
 */
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {
    public class Description : IAbilityListItem {
        public CUIText TextLabel;
        public CUIText TextOption;
        public CUIText TextOption_Detail;
        public CUIText TextOption_Compared;

        public override AbilityListItem.EType GetAbilityListItemType() {
            return AbilityListItem.EType.Description;
        }

        /// <summary>
        /// The row height follows the label's current height, and the width stays as the list set
        /// it.
        /// </summary>
        public override void ChangeItemSize(ListItem item) {
            item.Size = new Vector2(item.Size.x, this.TextLabel.Label.height);
        }

        /// <summary>
        /// Handles only Description and Value data; any other type returns without touching the
        /// texts.
        /// </summary>
        public void SetDescription(string label, NData.NOptionData.IOptionData optionData, bool isCompared, bool useColorTag = false, string color = "") {
            if (optionData.Type == NData.NOptionData.EDataType.Description) {
                NData.NOptionData.DescriptionData descriptionData =
                    optionData as NData.NOptionData.DescriptionData;

                // Description types without a case here keep the label's current color.
                switch (descriptionData.DescriptionType) {
                    case NData.NOptionData.EDescriptionDataType.NormalInfo:
                        this.TextLabel.SetColor(ItemInfoPopup.COLOR_OPTION_BASE);
                        break;
                    case NData.NOptionData.EDescriptionDataType.SpecialInfo:
                        this.TextLabel.SetColor(ItemInfoPopup.COLOR_OPTION_SPECIAL);
                        break;
                    case NData.NOptionData.EDescriptionDataType.Parts:
                        this.TextLabel.SetColor(ItemInfoPopup.COLOR_OPTION_BASE);
                        break;
                    case NData.NOptionData.EDescriptionDataType.SuccessUpgrade:
                        this.TextLabel.SetColor(new Color(0xF4 / 255.0f, 0x39 / 255.0f, 0x00 / 255.0f));
                        break;
                }

                // Description rows show only the label, so all three value texts are cleared with
                // empty strings. With useColorTag set, the color chosen above is then reset to
                // white.
                this.SetDescription(label, string.Empty, string.Empty, string.Empty, useColorTag);
                return;
            }

            if (optionData.Type == NData.NOptionData.EDataType.Value) {
                NData.NOptionData.ValueData valueData = optionData as NData.NOptionData.ValueData;

                string option = string.Empty;
                string detailOption = string.Empty;
                string comparedOption = string.Empty;
                string value1 = string.Empty;
                string value2 = string.Empty;
                string value3 = string.Empty;
                string value4 = string.Empty;

                NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy optionLabelStrategy
                    = valueData.OptionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                switch (valueData.ValueType) {
                    case NData.NOptionData.EValueDataType.Integer: {
                            // Code must name a member of the matching enum, or Enum.Parse throws.
                            // The parsed member tells the strategy how to format each value.
                            Logic.NTable.NSubFlyweight.Option.Type.EInteger eintreger
                                = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionData.Code);

                            value1 = optionLabelStrategy.GetConvertValue(eintreger, valueData.CombineValue);
                            value2 = optionLabelStrategy.GetConvertValue(eintreger, valueData.BaseValue);
                            value3 = optionLabelStrategy.GetConvertValue(eintreger, valueData.ExtendValue);
                            // The sign is dropped here and shown by the arrow instead. For
                            // example, a ComparedValue of -5 formats 5 and later renders as an
                            // opening bracket, the down arrow, that text and a closing bracket.
                            int compared = Mathf.Abs(valueData.ComparedValue);
                            value4 = optionLabelStrategy.GetConvertValue(eintreger, compared);
                        }
                        break;
                    case NData.NOptionData.EValueDataType.Percent: {
                            Logic.NTable.NSubFlyweight.Option.Type.EPercent epercent
                                = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionData.Code);

                            value1 = optionLabelStrategy.GetConvertValue(epercent, valueData.CombineValue);
                            value2 = optionLabelStrategy.GetConvertValue(epercent, valueData.BaseValue);
                            value3 = optionLabelStrategy.GetConvertValue(epercent, valueData.ExtendValue);
                            int compared = Mathf.Abs(valueData.ComparedValue);
                            value4 = optionLabelStrategy.GetConvertValue(epercent, compared);
                        }
                        break;

                    case NData.NOptionData.EValueDataType.Permill: {
                            Logic.NTable.NSubFlyweight.Option.Type.EPermill epercent
                                = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionData.Code);

                            value1 = optionLabelStrategy.GetConvertValue(epercent, valueData.CombineValue);
                            value2 = optionLabelStrategy.GetConvertValue(epercent, valueData.BaseValue);
                            value3 = optionLabelStrategy.GetConvertValue(epercent, valueData.ExtendValue);
                            int compared = Mathf.Abs(valueData.ComparedValue);
                            value4 = optionLabelStrategy.GetConvertValue(epercent, compared);
                        }
                        break;
                }

                option = value1;

                // The breakdown appears only when an extra value exists, and the option text then
                // turns the special color. For example, base 10 and extend 5 give ( formatted 10 +
                // formatted 5 ).
                if (valueData.ExtendValue != 0) {
                    detailOption = "( " + value2 + " + " + value3 + " )";
                    this.TextOption.SetColor(ItemInfoPopup.COLOR_OPTION_SPECIAL);
                }

                // Zero counts as an increase: a value of 0 or more gets the up arrow and the up
                // color, which overrides the down color set first.
                if (isCompared) {
                    string addValue = valueData.ComparedValue >= 0 ? "▲" : "▼";
                    comparedOption = "(" + addValue + value4 + ")";
                    this.TextOption_Compared.SetColor(ItemInfoPopup.COLOR_OPTION_COMPARE_DOWN);

                    if (valueData.ComparedValue >= 0) {
                        this.TextOption_Compared.SetColor(ItemInfoPopup.COLOR_OPTION_COMPARE_UP);
                    }
                }

                // The color string is prepended to the value text exactly as given, so an empty
                // string leaves the text unchanged.
                this.SetDescription(label, color + option, detailOption, comparedOption, useColorTag);
                return;
            }
        }

        /// <summary>
        /// Lays the texts out right to left. The compared text keeps its own position. The detail
        /// text moves to that position, shifted left by the compared width when compared text
        /// exists. The option text moves to the detail position, shifted left by the detail width
        /// when detail text exists. For example, compared at x 200 with width 40 puts the detail at
        /// 160, and a detail width of 60 puts the option at 100.
        /// </summary>
        public void SetDescription(string label, string option, string detailOption, string comparedOption, bool useColorTag = false) {
            // Each label is shrunk to width 10 before its text is set, so the widths read below
            // start from 10 and not from an earlier call's text.
            this.TextLabel.Label.SetDimensions(10, this.TextLabel.Label.height);

            // Resets the label to white, overriding any color the other overload chose.
            if (useColorTag) {
                this.TextLabel.SetColor(new Color32(255, 255, 255, 255));
            }

            TextLabel.SetText(label, true);

            TextOption_Compared.Label.SetDimensions(10, this.TextOption_Compared.Label.height);
            TextOption_Compared.SetText(comparedOption, true);
            Vector3 optionPosition = this.TextOption_Compared.transform.localPosition;

            if (!string.IsNullOrEmpty(comparedOption)) {
                optionPosition.x -= this.TextOption_Compared.Label.width;
            }

            this.TextOption_Detail.transform.localPosition = optionPosition;

            TextOption_Detail.Label.SetDimensions(10, this.TextOption_Detail.Label.height);
            TextOption_Detail.SetText(detailOption, true);
            optionPosition = this.TextOption_Detail.transform.localPosition;

            if (!string.IsNullOrEmpty(detailOption)) {
                optionPosition.x -= this.TextOption_Detail.Label.width;
            }

            this.TextOption.transform.localPosition = optionPosition;

            TextOption.Label.SetDimensions(10, this.TextOption.Label.height);

            if (useColorTag) {
                this.TextOption.SetColor(new Color32(255, 255, 255, 255));
            }

            TextOption.SetText(option, true);
        }

        /// <summary>
        /// Switches the label to grow in height with its text, a setting that stays for later calls
        /// too. It then fits the parent's BoxCollider height to the new label height; without a
        /// collider on the parent, only the label changes.
        /// </summary>
        public void SetDescription_ResizeHeight(string label) {
            this.TextLabel.Label.overflowMethod = UILabel.Overflow.ResizeHeight;
            this.TextLabel.SetText(label, false);

            var boxCollider = this.gameObject.transform.parent.GetComponent<BoxCollider>();

            if (boxCollider == null) {
                return;
            }

            boxCollider.size = new Vector3(boxCollider.size.x, this.TextLabel.Label.height, boxCollider.size.z);
        }
    }
}
