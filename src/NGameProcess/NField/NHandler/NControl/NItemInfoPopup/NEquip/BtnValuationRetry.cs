/*
 * Opens the potential re-evaluation window for the focused item. OnUp refuses when the battler is
 * disabled or the item has no potential data. It returns silently when the cost table has no entry
 * for the item's current grade, and otherwise starts loading the window with the item stored on
 * it. LoadComplete wires the buttons and shows the reset cost, colored by whether the bag's money
 * covers it. It also sets the grade icon and colored title, opens the cube selection sub-popup on
 * the back-button stack, and lists the item's potential options with formatted values.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::System.Collections.Generic;

    using global::ClientLogic.Table.NFlyweight.NLanguage;

    using global::ClientLogic.Table.NFlyweight.NItem;

    using global::Logic.NTable.NFlyweight.NPotential;

    using global::NGameObject.NControl.NPotentialValudationRetry;

    using global::NGameObject.NObject;

    using global::NGameObject.NObject.NField.NControl;

    using global::NGameObject.NObject.NField.NControl.NCommon;

    using global::NGameProcess.NField.NFunction;
    using global::NGameProcess.NField.NFunction.NResource.NUI;

    using global::NGameProcess.NField.NFunction.NUI;

    using global::UnityEngine;

    using Object = global::System.Object;

    public class BtnValuationRetry : global::NBase.NObject.IHandler
    {   
        public BtnValuationRetry()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            if (global::Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                global::NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData info = field.ItemInfoPopup.infoData;
            if (info == null)
                return;

            global::Logic.NFeature.Item item = info.FocusItem;
            if (item == null)
                return;

            if (item.Base.Flyweight.Equip.Potential.Null == true)
            {
                global::NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Valuation_Potential_Impossible_Item");
                return;
            }

            ushort grade = item.Equip.GetPotentialGrade();
            global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight;

            // This check ensures the direct index by grade in LoadComplete finds an entry.
            if (itemFly.Equip.Potential.CostRef.InfoTree.ContainsKey(grade) == false)
                return;

            field.PotentialRevaluation = Loader<PotentialRevaluation>.Load(this.LoadComplete);
            // LoadComplete reads the item back from this object instead of receiving it as an
            // argument.
            field.PotentialRevaluation.Item = item;
        }

        private void LoadComplete(global::NGameObject.NObject.NField.NControl.PotentialRevaluation objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The control passed to the callback must match the one held on the field.
            global::Swift.Infra.Trace.Assert(objectControl == field.PotentialRevaluation);
            NGameObject.NControl.NTransactionSet.PotentialRevaluation Valuation = field.PotentialRevaluation.Control.Valuation;
            CubeSelectPopup cubeSelect = Valuation.CubeSelectPopup;

            Valuation.CubeChangeButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.ChagenCube();
            Valuation.CubeUseButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.Revaluation();
            Valuation.CloseButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.Close();

            field.PotentialRevaluation.Control.Enable(true);
            global::Logic.NFeature.Item item = field.PotentialRevaluation.Item;
            ushort grade = item.Equip.GetPotentialGrade();
            global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight;
            PotentialCost.BinaryInfo info = itemFly.Equip.Potential.CostRef.InfoTree[grade];

            int metho = info.ResetCost;
            string methoText = metho.ToString();

            // lack is the bag's money minus the reset cost, and it is kept on the field object.
            // For example, 1,000 money and a cost of 1,500 give -500, so the cost is shown red;
            // zero or more shows it gray.
            long lack = global::Logic.Static.Entity.User.Bag.Money - metho;
            field.PotentialRevaluation.lackMetho = lack;
            if (lack < 0)
            {
                methoText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Red + metho;
            }
            else
            {
                methoText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + metho;
            }

            Valuation.OriginMetho = metho;
            // The color prefix is already part of the string when it is handed to the money
            // formatter.
            Valuation.NeedMetho.SetText(NFunction.Common.FormatMoneyType(methoText), false);
            Valuation.CubeIcon.SetDefault();

            // The grade is used as the key into the grade table for both the icon name and the
            // type.
            PotentialGrade.BinaryFlyweight gradeFly = PotentialGrade.Static.Instance.IndexContainer[grade];
            Valuation.Grade.SetSprite(gradeFly.IconName, false);
            string potentialText = Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");

            // Only Rare, Epic and Unique set the title. Any other grade type leaves the title text
            // unchanged.
            switch (gradeFly.type)
            {
                case PotentialGrade.Type.Rare:
                    Valuation.PotentialTitle.SetText(TextColor.Rare + potentialText, false);
                    break;

                case PotentialGrade.Type.Epic:
                    Valuation.PotentialTitle.SetText(TextColor.Epic + potentialText, false);
                    break;

                case PotentialGrade.Type.Unique:
                    Valuation.PotentialTitle.SetText(TextColor.Unique + potentialText, false);
                    break;
            }


            cubeSelect.gameObject.SetActive(true);
            cubeSelect.CloseButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.Close();
            cubeSelect.Slot1Button.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.SelectSlot1();
            cubeSelect.Slot2Button.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.SelectSlot2();
            cubeSelect.Slot3Button.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.SelectSlot3();
            // Registers the cube selection close button with the back-button stack after its
            // handler is attached.
            global::NGameObject.NControl.StackBackButton.Push(cubeSelect.CloseButton);
            cubeSelect.Initialize(item);

            global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFly2 = item.Base.Flyweight.pair as global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            Valuation.Icon.SetSprite(itemFly2.IconName, false);

            // All option rows are hidden first, then one row is shown per potential option. Rows
            // beyond the option count stay hidden.
            foreach (global::NGameObject.NControl.NTransactionSet.Option option in Valuation.listOption)
                option.gameObject.SetActive(false);

            // findCount indexes listOption in step with the option tree, so there must be at least
            // as many rows as options. For example, three options fill rows 0, 1 and 2.
            int findCount = 0;
            foreach (KeyValuePair<short, int> pair in item.Equip.PotentialOptionTree)
            {
                short index = pair.Key;
                int value = pair.Value;
                global::Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFly = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(index);
                string code = optionFly.Code.Value;
                global::ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight label = global::ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(code);
                // The option label's UINumberFormat value is used as the formatting strategy for
                // the value text.
                NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy = label.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
                string valueStr = string.Empty;

                // The option code is parsed into the enum for its sort type and passed to the
                // strategy with the raw value. The code must be a member name of that enum, or
                // Enum.Parse throws. Any other sort type leaves valueStr empty.
                if (optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EInteger key = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)global::System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), code);

                    valueStr = strategy.GetConvertValue(key, value);
                }
                else if (optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EPercent key = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)global::System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), code);
                    valueStr = strategy.GetConvertValue(key, value);
                }
                else if (optionFly.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EPermill key = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)global::System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), code);
                    valueStr = strategy.GetConvertValue(key, value);
                }

                Valuation.listOption[findCount].gameObject.SetActive(true);
                Valuation.listOption[findCount].Type.SetText(TextColor.Gray + label.Label.Value, false);
                Valuation.listOption[findCount].Value.SetText(TextColor.Gray + valueStr, false);

                findCount++;
            }

            // Sets the cube selection input block alpha to 0.4 after all the rows are filled.
            cubeSelect.InputBlock.SetAlpha(0.4f);
        }
    }
}
