/*
 * Goes back from the disassemble item panel to the item list: on release the panel is unloaded and
 * a new DisassembleItemSelect is loaded, and its callback fills the list with one row per bag item
 * whose kind has disassemble data.
 */
using NBase.NObject;
using NGameObject.NObject;

using UIBase.NComponent;

using ClientLogic.Table.NFlyweight.NItem;

using Logic.NTable.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NFeature;
using Item = Logic.NFeature.Item;
using System.Collections.Generic;
using NGameObject.NControl.NDisassemble;
using NGameObject.NObject.NField.NControl.NCommon;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NUse
{
    public class Change : IHandler
    {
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
            Field field = NGameObject.NObject.Static.Instance.Field;
            // While the change button shows its Basic object the press is ignored; the Select load
            // callback hides Basic and shows Active.
            if(true == field.DisassembleItem.Control.ChangeButton.Basic.activeSelf)
            {
                return;
            }

            Loader<NGameObject.NObject.NField.NControl.DisassembleItem>.Unload(field.DisassembleItem);
            // Clearing DisassembleItem lets the list's Select handler load a panel again.
            field.DisassembleItem = null;

            field.DisassembleItemSelect = Loader<NGameObject.NObject.NField.NControl.DisassembleItemSelect>.Load(LoadCompleteDisassembleItemSelect);
        }
        private static void LoadCompleteDisassembleItemSelect(NGameObject.NObject.NField.NControl.DisassembleItemSelect objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            // Asserts that the list just loaded is the one the field holds.
            Swift.Infra.Trace.Assert(objectControl == field.DisassembleItemSelect);

            field.DisassembleItemSelect.Control.CloseButton.Handler = new NItemSelect.Close();
            field.DisassembleItemSelect.Control.Enable(true);

            // SortTree maps each item flyweight to the bag's items of that kind; e.g. a kind
            // holding three items adds three rows, and a kind without disassemble data adds none.
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> keyValue in Logic.Static.Entity.User.Bag.SortTree)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Key = keyValue.Key;

                if (true == Key.Disassemble.Null)
                {
                    continue;
                }

                foreach (Item value in keyValue.Value)
                {
                    // Each row keeps its Logic item in LogicItem, which the Select and
                    // ItemInfoButton handlers read back from the pressed row.
                    UIBase.NObject.NList.UIListItem uiListItem = field.DisassembleItemSelect.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
                    NGameObject.NControl.NDisassemble.ListItem switchItem = uiListItem as NGameObject.NControl.NDisassemble.ListItem;
                    switchItem.LogicItem = value;

                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = value.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    // Icon, grade icon and gray name come from the client-side flyweight paired
                    // with the item.
                    ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight itemGrade = item.Equip.Grade;

                    string DisplayItemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language);

                    switchItem.Icon.SetSprite(item.IconName, false);
                    switchItem.ItemGrade.SetSprite(itemGrade.IconName.Value, false);
                    switchItem.ItemName.SetText(TextColor.Gray + DisplayItemName, false);

                    // A row is marked equipped when the suit's SlotTree has the item's ItemNo as a
                    // key.
                    if (true == Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey(value.Base.ItemNo))
                    {
                        switchItem.IsEquiped.gameObject.SetActive(true);
                    }
                    else
                    {
                        switchItem.IsEquiped.gameObject.SetActive(false);
                    }

                    switchItem.Select.Handler = new NItemSelect.Select();
                    switchItem.ItemInfoButton.Handler = new NItemSelect.ItemInfoButton();
                }
            }
        }
    }
}
