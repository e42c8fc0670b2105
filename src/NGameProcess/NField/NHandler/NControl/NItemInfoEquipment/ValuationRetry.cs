/*
 * Opens the potential revaluation popup for the item focused in the item info popup. OnUp checks
 * that the battler is enabled, that the item has potential data and that a reset cost exists for
 * its current potential grade. It then stores the loading popup on the field's
 * PotentialRevaluation slot and gives that popup the item. LoadComplete reads the item back from
 * the same slot once the popup is ready. It wires the button handlers and fills in the cost, grade
 * icon, title color, item icon, cube-select panel and option rows.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
using NGameObject.NControl;
using NPotentialValudationRetryCubeSelectPopup = NGameObject.NControl.NPotentialValudationRetry.CubeSelectPopup;
using NBase.NObject;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NPotential;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
using ClientLogic.Table.NFlyweight.NItem;
using UnityEngine;
using Swift.Infra;
using Logic.NConfig;
using NGameProcess.NField.NFunction;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NHandler.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NCommon;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    /// <summary>
    /// Button handler that acts only on release; the down, long-down and hover callbacks are empty.
    /// </summary>
    public class ValuationRetry : IHandler
    {
        public ValuationRetry()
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
            // Each failed check ends the handler without loading anything. A disabled battler and
            // an item without potential data show a system message, while a missing focus item or
            // a grade with no cost entry return silently.
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NFeature.Item focusItem = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
            if (focusItem == null)
            {
                return;
            }

            if (focusItem.Base.Flyweight.Equip.Potential.Null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Valuation_Potential_Impossible_Item");
                return;
            }

            // The current potential grade is the key for this cost table and also for the cost and
            // grade lookups in LoadComplete, so the ContainsKey check below is what keeps the
            // indexer there from missing.
            ushort grade = focusItem.Equip.GetPotentialGrade();

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = focusItem.Base.Flyweight as Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

            if (false == binaryFlyweight.Equip.Potential.CostRef.InfoTree.ContainsKey(grade))
            {
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The loaded popup is stored on the field before Item is set, and LoadComplete finds
            // the item through this field slot rather than through a parameter.
            field.PotentialRevaluation = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluation>.Load(LoadComplete);
            field.PotentialRevaluation.Item = focusItem;
        }

        private void LoadComplete(NGameObject.NObject.NField.NControl.PotentialRevaluation objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The callback must belong to the popup stored on the field; any other loaded object
            // trips this assertion.
            Trace.Assert(objectControl == field.PotentialRevaluation);

            Logic.NFeature.Item item = field.PotentialRevaluation.Item;
            NGameObject.NControl.NTransactionSet.PotentialRevaluation Valuation = field.PotentialRevaluation.Control.Valuation;
            NPotentialValudationRetryCubeSelectPopup cubeSelect = Valuation.CubeSelectPopup;

            // Change, use and close each get a new handler instance for the revaluation
            // transaction before the popup is enabled.
            Valuation.CubeChangeButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.ChagenCube();
            Valuation.CubeUseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.Revaluation();
            Valuation.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.Close();
            field.PotentialRevaluation.Control.Enable(true);


            ushort grade = item.Equip.GetPotentialGrade();
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = item.Base.Flyweight;
            PotentialCost.BinaryInfo resetCostInfo = binaryFlyweight.Equip.Potential.CostRef.InfoTree[grade];
            int resetCost = (int)resetCostInfo.ResetCost;
            string colorCostString = resetCost.ToString();

            // Money minus cost, where a negative result means the reset cannot be paid. Example:
            // money 300 and cost 500 give -200, so the cost is red; money 500 gives 0, which
            // counts as affordable and is gray.
            long neeMoney = Logic.Static.Entity.User.Bag.Money - resetCost;

            // The signed difference is also stored on the popup object, not only used for the
            // coloring below.
            field.PotentialRevaluation.lackMetho = neeMoney;

            if (0 > neeMoney)
            {
                colorCostString = TextColor.Red + resetCost;
            }
            else
            {
                colorCostString = TextColor.Gray + resetCost;
            }
            // The plain numeric cost is kept apart from the color-tagged text that NeedMetho
            // shows.
            Valuation.OriginMetho = resetCost;
            Valuation.NeedMetho.SetText(NFunction.Common.FormatMoneyType(colorCostString));
            Valuation.CubeIcon.SetDefault();
            // Same grade key as the cost lookup; this entry supplies the grade icon and the type
            // that picks the title color.
            PotentialGrade.BinaryFlyweight potentialGrade = PotentialGrade.Static.Instance.IndexContainer[grade];
            Valuation.Grade.SetSprite(potentialGrade.IconName);

            {
                string potentialTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");
                // Only Rare, Epic and Unique set the title; any other grade type leaves
                // PotentialTitle with whatever text it already had.
                if(potentialGrade.type == PotentialGrade.Type.Rare)
                {
                    Valuation.PotentialTitle.SetText(TextColor.Rare + potentialTitle);
                }
                else if(potentialGrade.type == PotentialGrade.Type.Epic)
                {
                    Valuation.PotentialTitle.SetText(TextColor.Epic + potentialTitle);
                }
                else if(potentialGrade.type == PotentialGrade.Type.Unique)
                {
                    Valuation.PotentialTitle.SetText(TextColor.Unique + potentialTitle);
                }
            }

            // The cube-select panel is shown with its own close handler and one handler per slot
            // button.
            cubeSelect.gameObject.SetActive(true);
            cubeSelect.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.Close();
            cubeSelect.Slot1Button.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.SelectSlot1();
            cubeSelect.Slot2Button.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.SelectSlot2();
            cubeSelect.Slot3Button.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect.SelectSlot3();

            // The close button is pushed onto StackBackButton only after its handler has been
            // assigned.
            StackBackButton.Push(cubeSelect.CloseButton);

            cubeSelect.Initialize(item);
            // The client-side item row is reached through pair and supplies the icon name.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item_table = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            Valuation.Icon.SetSprite(item_table.IconName);


            //아이템 옵션
            foreach (NGameObject.NControl.NTransactionSet.Option option in Valuation.listOption)
            {
                // Every option row is hidden first, so rows left from an earlier item stay hidden
                // when this item has fewer potential options.
                option.gameObject.SetActive(false);
            }

            // Index of the next row to fill; it grows by one per potential option, so options fill
            // rows from the first in the tree's enumeration order.
            int equipOptionCount = 0;


			foreach (var data in item.Equip.PotentialOptionTree)
			{
                short index = data.Key;
                int value = data.Value;

				// Each entry maps an option index to its raw value. The index finds the logic
				// option row, whose code then finds the label row that gives the text and the
				// number formatter.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight option = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(index);

				string code = option.Code.Value;
				OptionLabel.Flyweight commonEquipOption = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(code);
				IStrategy formater = commonEquipOption.UINumberFormat.Value as IStrategy;

				string strOptionValue = string.Empty;

				// The sort type picks which enum the code string is parsed into, so the formatter
				// gets a typed key. Enum.Parse throws if the code is not a member of that enum,
				// and a sort type outside these three leaves the value text empty.
				if (option.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EInteger eInteger = (EInteger)System.Enum.Parse(typeof(EInteger), code);
					strOptionValue = formater.GetConvertValue(eInteger, value);
				}
				else if (option.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPercent ePercent = (EPercent)System.Enum.Parse(typeof(EPercent), code);
					strOptionValue = formater.GetConvertValue(ePercent, value);
				}
				else if (option.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPermill eDecimalPointMethod = (EPermill)System.Enum.Parse(typeof(EPermill), code);
					strOptionValue = formater.GetConvertValue(eDecimalPointMethod, value);
				}

				// Shows the row and fills its label and value in gray. Example: with two potential
				// options, rows 0 and 1 are shown and the rest stay hidden from the loop above.
				Valuation.listOption[equipOptionCount].gameObject.SetActive(true);
				Valuation.listOption[equipOptionCount].Type.SetText(TextColor.Gray + commonEquipOption.Label.Value);
				Valuation.listOption[equipOptionCount].Value.SetText(TextColor.Gray + strOptionValue);

                equipOptionCount++;
			}

            // The cube-select panel's input block gets alpha 0.4 as the last step, after all rows
            // are filled.
            cubeSelect.InputBlock.SetAlpha(0.4f);
        }

    }
}
