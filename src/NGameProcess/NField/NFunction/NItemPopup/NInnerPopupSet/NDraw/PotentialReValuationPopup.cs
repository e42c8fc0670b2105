/*
 * Runs the potential re-valuation inner popup for an item, keeping the loaded popup on the shared
 * Field singleton so that Open, Close, LoadComplete and PotentialReValuationEffect all reach the
 * same instance. Open starts an asynchronous load and records the item info. LoadComplete then
 * wires the buttons and shows the reset cost, coloured by whether the user's money covers it. It
 * also colours the title by grade, opens the cube select sub-popup and lists the item's current
 * potential options. PotentialReValuationEffect attaches an update component to the loaded popup,
 * and Close clears the info and unloads it.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using System;
    using System.Collections.Generic;
    using Logic;
    using Logic.NFeature;
    using NFunction.NResource.NUI;
    using UnityEngine;
    using NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup;
    using NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NCubeSelectPopup;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using Object = UnityEngine.Object;
    using static NGameObject.NControl.NItemPopup.NPopup.UpdateSet;
    using NBase;
    using TextColor = NGameObject.NObject.NField.NControl.NCommon.TextColor;
    
    public class PotentialReValuationPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Only one popup exists at a time: a second Open while one is stored, even one still
            // loading, is ignored and the first info is kept.
            if (field.ItemPopupPotentialReValuationPopup != null)
            {
                return;
            }
            // LoadComplete reads Info back from this field, so Info must be stored here before the
            // callback uses it.
            field.ItemPopupPotentialReValuationPopup = Loader<ItemPopupPotentialReValuationPopup>.Load(LoadComplete);
            field.ItemPopupPotentialReValuationPopup.Info = info;
            field.ItemPopupPotentialReValuationPopup.Item = info.ItemFeature;
        }

        public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Returns without unloading when nothing is stored or its Control is still null, for
            // example when Close comes before loading has finished; the field then keeps its
            // entry.
            if (field.ItemPopupPotentialReValuationPopup == null ||
                null == field.ItemPopupPotentialReValuationPopup.Control)
            {
                return;
            }
            field.ItemPopupPotentialReValuationPopup.Info = null;

            Loader<ItemPopupPotentialReValuationPopup>.Unload(field.ItemPopupPotentialReValuationPopup);
            field.ItemPopupPotentialReValuationPopup = null;
        }

        
        void LoadComplete(ItemPopupPotentialReValuationPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The callback must belong to the popup currently stored on Field; a callback for a
            // popup that has since been replaced fails this assertion.
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, field.ItemPopupPotentialReValuationPopup));
            field.ItemPopupPotentialReValuationPopup.Control.Enable(true);

            Item itemFeature = field.ItemPopupPotentialReValuationPopup.Info.ItemFeature;
            ItemPopupPotentialReValuationPopup popUpData = field.ItemPopupPotentialReValuationPopup;
            NGameObject.NControl.ItemPopupPotentialReValuationPopup popup = popUpData.Control;
            
            NGameObject.NControl.NPotentialValudationRetry.CubeSelectPopup cubeSelectPopup = popup.CubeSelectPopup;
            popup.CubeChangeButton.Handler = new ChangeCube();
            popup.CubeUseButton.Handler = new Revaluation(field.ItemPopupPotentialReValuationPopup.Info);
            popup.CloseButton.Handler = new NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.Close();

            // The same grade indexes both the cost table's InfoTree here and PotentialGrade's
            // IndexContainer below.
            ushort itemPotentialGrade = itemFeature.Equip.GetPotentialGrade();
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = itemFeature.Base.Flyweight;
            Logic.NTable.NFlyweight.NPotential.PotentialCost.BinaryInfo potentialCostInfo = itemFlyweight.Equip.Potential.CostRef.InfoTree[itemPotentialGrade];
            int cost = potentialCostInfo.ResetCost;
            string costString = cost.ToString();
            // Example: with 1000 money and a ResetCost of 1500, remain is -500 and the cost is
            // shown in red; with 2000 money, remain is 500 and the cost is shown in gray. The
            // signed shortfall is kept in lackMetho.
            long remain = Logic.Static.Entity.User.Bag.Money - cost;
            field.ItemPopupPotentialReValuationPopup.lackMetho = remain;
            if (remain < 0)
            {
                costString = TextColor.Red + cost;
            }
            else
            {
                costString = TextColor.Gray + cost;
            }

            // OriginMetho keeps the raw cost, while NeedMetho shows the colour-prefixed string
            // passed through FormatMoneyType.
            popup.OriginMetho = cost;
            popup.NeedMetho.SetText(Common.FormatMoneyType(costString));

            popup.CubeIcon.SetDefault();
            Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGrade = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[itemPotentialGrade];
            popup.Grade.SetSprite(newGrade.IconName);
            
            string potentialTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");
            // A grade type other than Rare, Epic or Unique leaves the title text as it was.
            if (newGrade.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare)
            {
                popup.PotentialTitle.SetText(TextColor.Rare + potentialTitle);
            }
            else if(newGrade.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic)
            {
                popup.PotentialTitle.SetText(TextColor.Epic + potentialTitle);
            }
            else if (newGrade.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique)
            {
                popup.PotentialTitle.SetText(TextColor.Unique + potentialTitle);
            }

            // The cube select sub-popup opens right away. Its three slot buttons map to indices 0,
            // 1 and 2, and its close button is pushed onto the back-button stack.
            cubeSelectPopup.gameObject.SetActive(true);
            cubeSelectPopup.CloseButton.Handler = new NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NCubeSelectPopup.Close();
            cubeSelectPopup.Slot1Button.Handler = new SelectSlot(0);
            cubeSelectPopup.Slot2Button.Handler = new SelectSlot(1);
            cubeSelectPopup.Slot3Button.Handler = new SelectSlot(2);
            NGameObject.NControl.StackBackButton.Push(cubeSelectPopup.CloseButton);
            cubeSelectPopup.Initialize(itemFeature);

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemBinaryFlyweight = itemFeature.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            popup.Icon.SetSprite(itemBinaryFlyweight.IconName);

            // All option rows are hidden first, so rows left over from an item with more options
            // don't stay visible.
            foreach (NGameObject.NControl.NItemPopupPotentialReValuationPopup.Option option in popup.listOption)
            {
                option.gameObject.SetActive(false);
            }

            int optionIndex = 0;
            // Each entry in PotentialOptionTree fills the next row in tree order; more options
            // than rows in listOption would index past the list's end.
            foreach(KeyValuePair<short, int> pair in itemFeature.Equip.PotentialOptionTree)
            {
                short optionCode = pair.Key;
                int optionValue = pair.Value;
                
                // The option code leads to the option flyweight, then its code string, then the
                // label flyweight, whose UINumberFormat value is cast to the strategy that formats
                // the number.
                Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionCode);
                string code = optionFlyweight.Code.Value;
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight labelMessageFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(code);
                NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy optionLabelConvertType = labelMessageFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
                
                string convert = string.Empty;

                // SortType picks the enum that the code string is parsed into, and Enum.Parse
                // throws if the string is not a member. For any other SortType, convert stays
                // empty and the row shows only its label.
                if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EInteger optionType = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), code);
                    convert = optionLabelConvertType.GetConvertValue(optionType, optionValue);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EPercent optionType = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), code);
                    convert = optionLabelConvertType.GetConvertValue(optionType, optionValue);
                }
                else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EPermill optionType = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), code);
                    convert = optionLabelConvertType.GetConvertValue(optionType, optionValue);
                }

                popup.listOption[optionIndex].gameObject.SetActive(true);

                popup.listOption[optionIndex].Type.SetText(TextColor.Gray + labelMessageFlyweight.Label.Value);
                popup.listOption[optionIndex].Value.SetText(TextColor.Gray + convert);

                ++optionIndex;
            }

            cubeSelectPopup.InputBlock.SetAlpha(0.4f);
        }
        
        /// <summary>
        /// Needs both the re-valuation popup and the main item popup to be loaded, since it reads
        /// their controls directly. The update is combined onto the re-valuation popup's own game
        /// object.
        /// </summary>
        public static void PotentialReValuationEffect(Item item, Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight, bool choosable)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            PotentialReValuation update = new PotentialReValuation(
                field.ItemPopupPotentialReValuationPopup.Control,
                item,
                newGradeFlyweight,
                choosable,
                field.ItemPopup.Control.Popup_Base,
                field.ItemPopup.Control.Popup_Base.PopupSet.AbilityListRef.AbilityList,
                field.ItemPopup.Control.Popup_Base.PopupSet.Potential,
                field.ItemPopup.PopupData.BaseInfo);
            ALogicObjectComponent2<PotentialReValuation>.Combine<NFunction.NItemPopup.NUpdate.PotentialReValuation>(field.ItemPopupPotentialReValuationPopup.Control.gameObject, update, null);
        }
    }
}
