/*
 * Shows an item's potential grade icon, a grade-coloured title and its current options once
 * SetPotential is given the item. It hides every row in Options, then walks PotentialOptionTree.
 * For each entry it resolves the option flyweight, the label by code string and the label's number
 * strategy, formats the value by SortType and fills the next row.
 */
using System.Collections.Generic;
using UIBase.NComponent;

using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NItem;

using System;
using NGameObject.NObject.NField.NControl.NCommon;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
using Logic.NTable.NFlyweight.NPotential;
using UnityEngine;
using NSubOption = Logic.NTable.NSubFlyweight.Option;

namespace NGameObject.NControl
{
    public class ItemPopupPotentialReValuationCompletePopup : IControl
    {
        public CUIText PotentialTitle;
        public CUISprite Grade;
        public CUIButton Btn_Confirm;

        /// <summary>
        /// Pre-placed option rows, taken by position; there must be at least one per entry in the
        /// item's PotentialOptionTree.
        /// </summary>
        public List<NItemPopupPotentialReValuationPopup.Option> Options = new List<NItemPopupPotentialReValuationPopup.Option>();

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Confirm);
        }

        public void SetPotential(Logic.NFeature.Item valuedItem)
        {
            var gradeIndex = valuedItem.Equip.GetPotentialGrade();
            // The grade index the item reports is used directly as the IndexContainer key.
            var grade = PotentialGrade.Static.Instance.IndexContainer[gradeIndex];

            // 잠재 칭호 텍스트
            var langTitle = Language.Static.Instance.GetMessage("ItemPopup_Potential_Common_PotentialTitle");

            // Rare, Epic and Unique pick the TextColor prefix; any other type leaves
            // PotentialTitle's previous text in place.
            if (grade.type == PotentialGrade.Type.Rare)
            {
                PotentialTitle.SetText(TextColor.Rare + langTitle);
            }
            else if (grade.type == PotentialGrade.Type.Epic)
            {
                PotentialTitle.SetText(TextColor.Epic + langTitle);
            }
            else if (grade.type == PotentialGrade.Type.Unique)
            {
                PotentialTitle.SetText(TextColor.Unique + langTitle);
            }

            Grade.SetSprite(grade.IconName);

            // UI 비활성화.
            foreach (var item in Options)
            {
                // Hiding all rows first means a call with fewer options than the last one leaves
                // no stale rows visible.
                item.gameObject.SetActive(false);
            }
            
            // With two entries, rows 0 and 1 are filled and the rest stay hidden.
            int optionIndex = 0;
            foreach (var item in valuedItem.Equip.PotentialOptionTree)
            {
                var optionCode = item.Key;
                var optionValue = item.Value;

                var optionFly = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionCode);

                var optionCodeStr = optionFly.Code.Value;

                var optionLabelFly = OptionLabel.Static.Instance.Container.SearchCode(optionCodeStr);
                // The as-cast yields null if UINumberFormat.Value is not an IStrategy, and the
                // convert call then fails.
                var optionNumberStrategy = optionLabelFly.UINumberFormat.Value as IStrategy;

                // Left empty for a SortType other than Integer, Percent or Permill.
                string convertValue = string.Empty;

                if (optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    // The code string must name a member of the enum for its SortType, or
                    // Enum.Parse throws ArgumentException.
                    var enumOption = (NSubOption.Type.EInteger)Enum.Parse(typeof(NSubOption.Type.EInteger), optionCodeStr);
                    convertValue = optionNumberStrategy.GetConvertValue(enumOption, optionValue);
                }
                else if(optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                {
                    var enumOption = (NSubOption.Type.EPercent)Enum.Parse(typeof(NSubOption.Type.EPercent), optionCodeStr);
                    convertValue = optionNumberStrategy.GetConvertValue(enumOption, optionValue);
                }
                else if(optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                {
                    var enumOption = (NSubOption.Type.EPermill)Enum.Parse(typeof(NSubOption.Type.EPermill), optionCodeStr);
                    convertValue = optionNumberStrategy.GetConvertValue(enumOption, optionValue);
                }

                Options[optionIndex].gameObject.SetActive(true);
                Options[optionIndex].Type.SetText(TextColor.Gray + optionLabelFly.Label.Value);
                Options[optionIndex].Value.SetText(TextColor.Orange + convertValue);

                optionIndex++;
            }
        }
    }
}
