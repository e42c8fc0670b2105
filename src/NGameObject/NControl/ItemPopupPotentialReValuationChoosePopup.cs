/*
 * Shows an item's current potential beside a second one. SetPotential fills the old side from the
 * grade the item reports and its PotentialOptionTree, and the new side from the grade passed in
 * and the item's TempPotentialOptionTree. For each option entry it resolves the option flyweight
 * by index, finds the label by the option's code string, and formats the value with the label's
 * number-format strategy. Option rows are pre-placed objects in OldOptions and NewOptions: all are
 * hidden first, then one is switched on per entry.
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
    public class ItemPopupPotentialReValuationChoosePopup : IControl
    {
        public CUIText PotentialTitleOld;
        public CUIText PotentialTitleNew;
        public CUIButton CloseButton;
        public CUISprite OldGrade;
        public CUISprite NewGrade;
        public CUIButton Btn_ConfirmOld;
        public CUIButton Btn_ConfirmNew;
        public CUIButton Btn_Confirm;
        public GameObject CheckOld;
        public GameObject CheckNew;
        [HideInInspector]
        public bool isNew = false;

        /// <summary>
        /// Rows for the current options. The list must hold at least as many rows as the item's
        /// PotentialOptionTree has entries, or the list indexer in SetPotential throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<NTransactionSet.Option> OldOptions = new List<NTransactionSet.Option>();
        /// <summary>
        /// Rows for the second set of options, which must likewise hold at least as many rows as
        /// TempPotentialOptionTree has entries.
        /// </summary>
        public List<NTransactionSet.Option> NewOptions = new List<NTransactionSet.Option>();

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        /// <summary>
        /// newGradeFly comes from the caller, while the old grade is looked up from the index the
        /// item reports, so the two grade icons and titles are set independently.
        /// </summary>
        public void SetPotential(Logic.NFeature.Item valuedItem, PotentialGrade.BinaryFlyweight newGradeFly)
        {
            var oldGradeIndex = valuedItem.Equip.GetPotentialGrade();
            // The grade index is used directly as the IndexContainer key, so the item's grade must
            // be present there.
            var oldGradeFly = PotentialGrade.Static.Instance.IndexContainer[oldGradeIndex];

            OldGrade.SetSprite(oldGradeFly.IconName);
            NewGrade.SetSprite(newGradeFly.IconName);

            //잠재 칭호 텍스트
            var langTitle = Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");
            // Only Rare, Epic and Unique get a TextColor prefix; any other grade type leaves
            // PotentialTitleOld showing whatever text it held before.
            if (oldGradeFly.type == PotentialGrade.Type.Rare)
            {
                PotentialTitleOld.SetText(TextColor.Rare + langTitle);
            }
            else if (oldGradeFly.type == PotentialGrade.Type.Epic)
            {
                PotentialTitleOld.SetText(TextColor.Epic + langTitle);
            }
            else if (oldGradeFly.type == PotentialGrade.Type.Unique)
            {
                PotentialTitleOld.SetText(TextColor.Unique + langTitle);
            }

            // Same choice for the new side: an Epic newGradeFly sets PotentialTitleNew to
            // TextColor.Epic followed by the localized title, and other types leave it unchanged.
            if (newGradeFly.type == PotentialGrade.Type.Rare)
            {
                PotentialTitleNew.SetText(TextColor.Rare + langTitle);
            }
            else if (newGradeFly.type == PotentialGrade.Type.Epic)
            {
                PotentialTitleNew.SetText(TextColor.Epic + langTitle);
            }
            else if (newGradeFly.type == PotentialGrade.Type.Unique)
            {
                PotentialTitleNew.SetText(TextColor.Unique + langTitle);
            }

            // UI 비활성화.
            foreach (var item in OldOptions)
            {
                // Hiding every row first clears rows left over from an earlier call with more
                // options, since the loops below switch on only as many rows as there are entries.
                item.gameObject.SetActive(false);
            }

            foreach (var item in NewOptions)
            {
                item.gameObject.SetActive(false);
            }

            // optionIndex pairs the n-th entry, in the tree's enumeration order, with the n-th
            // row: with three entries, rows 0, 1 and 2 are shown and filled.
            int optionIndex = 0;
            foreach (var item in valuedItem.Equip.PotentialOptionTree)
            {
                // The key is the option's index into the option table and the value is its raw
                // amount, formatted below.
                var optionCode = item.Key;
                var optionValue = item.Value;

                var optionFly = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionCode);

                // The code string links the option table, the label table and the NSubOption enum
                // member names.
                var optionCodeStr = optionFly.Code.Value;

                var optionLabelFly = OptionLabel.Static.Instance.Container.SearchCode(optionCodeStr);
                // UINumberFormat.Value must implement IStrategy; otherwise the as-cast gives null
                // and the GetConvertValue call fails.
                var optionNumberStrategy = optionLabelFly.UINumberFormat.Value as IStrategy;

                // Stays empty when SortType is none of Integer, Percent or Permill, so the value
                // text then holds only the TextColor.Orange prefix.
                string convertValue = string.Empty;

                if (optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    // Enum.Parse needs the code string to be a member name of the enum that
                    // matches the SortType, such as an EInteger name for an Integer option;
                    // otherwise it throws ArgumentException.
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

                // Rows are reused by position, so OldOptions[optionIndex] must exist; the label
                // gets the gray prefix and the value the orange one.
                OldOptions[optionIndex].gameObject.SetActive(true);
                OldOptions[optionIndex].Type.SetText(TextColor.Gray + optionLabelFly.Label.Value);
                OldOptions[optionIndex].Value.SetText(TextColor.Orange + convertValue);

                optionIndex++;
            }

            // Reset so the second set of options fills NewOptions starting from row 0.
            optionIndex = 0;
            // Mirrors the loop above, but reads TempPotentialOptionTree and writes NewOptions.
            foreach (var item in valuedItem.Equip.TempPotentialOptionTree)
            {
                var optionCode = item.Key;
                var optionValue = item.Value;

                var optionFly = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionCode);

                var optionCodeStr = optionFly.Code.Value;

                var optionLabelFly = OptionLabel.Static.Instance.Container.SearchCode(optionCodeStr);
                var optionNumberStrategy = optionLabelFly.UINumberFormat.Value as IStrategy;

                string convertValue = string.Empty;

                if (optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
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

                NewOptions[optionIndex].gameObject.SetActive(true);
                NewOptions[optionIndex].Type.SetText(TextColor.Gray + optionLabelFly.Label.Value);
                NewOptions[optionIndex].Value.SetText(TextColor.Orange + convertValue);

                optionIndex++;
            }
        }
    }
}
