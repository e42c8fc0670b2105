/*
 * Picks an item from the disassemble list: the row's item is carried into a newly loaded
 * DisassembleItem panel and the list is unloaded. The load callback wires NUse handlers, shows
 * icon and name, and colours the cost by whether bag money covers it.
 */
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;

using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NFeature;
using NGameObject.NControl.NDisassemble;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIListItem = UIBase.NObject.NList.UIListItem;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NItemSelect
{
    public class Select : IHandler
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
            CUIButton currentButton = UIBase.NComponent.Static.Instance.Temp;

            if (null == currentButton)
                return;

            // An item panel already loaded blocks the press; the NUse Close, Confirm and Change
            // handlers clear this field.
            if (null != field.DisassembleItem)
                return;

            ListItem currentListItem = currentButton.GetComponent<ListItem>();

            field.DisassembleItem = Loader<NGameObject.NObject.NField.NControl.DisassembleItem>.Load(LoadCompleteDisassembleItem);
            // LogicItem is set after Load returns, and the callback reads it, so the item must be
            // in place before loading completes.
            field.DisassembleItem.LogicItem = currentListItem.LogicItem;

            // The list is unloaded in the same press, replacing it with the item panel; NUse
            // Change loads it again.
            Loader<NGameObject.NObject.NField.NControl.DisassembleItemSelect>.Unload(field.DisassembleItemSelect);
            field.DisassembleItemSelect = null;
        }
        private static void LoadCompleteDisassembleItem(NGameObject.NObject.NField.NControl.DisassembleItem objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.DisassembleItem);

            NGameObject.NObject.NField.NControl.DisassembleItem disassembleItem = field.DisassembleItem;

            Logic.NFeature.Item currentItem = disassembleItem.LogicItem;
            NGameObject.NControl.DisassembleItem control = disassembleItem.Control;

            control.CloseButton.Handler = new NUse.Close();
            control.ChangeButton.Handler = new NUse.Change();
            control.UseButton.Handler = new NUse.Use();
            control.ConfirmButton.Handler = new NUse.Confirm();

            // Use starts enabled and Confirm disabled; the change button shows its Active object,
            // which NUse Change needs, since it ignores presses while Basic is active.
            control.Enable(true);
            control.UseButton.Enable();
            control.ConfirmButton.Disable();
            control.ChangeButton.Basic.gameObject.SetActive(false);
            control.ChangeButton.Active.gameObject.SetActive(true);

            // The item's pair is cast to the client flyweight for its icon name and language key.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = currentItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            control.Icon.SetSprite(item.IconName, false);
            string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language);
            control.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Blue + itemName, false);

            int backetRefreshCost = currentItem.Base.Flyweight.Disassemble.Code.Cost.Value;

            string resultCost = backetRefreshCost.ToString();
            long remainMoney = Logic.Static.Entity.User.Bag.Money - backetRefreshCost; // 메소 중에 적용하고 나머지를 계산합니다.

            // Example: with 1000 money and a cost of 1500 the remainder is -500 and the cost shows
            // red; with 2000 it is 500 and shows gray.
            if (remainMoney < 0)
            {
                resultCost = NGameObject.NObject.NField.NControl.NCommon.TextColor.Red + backetRefreshCost;
            }
            else
            {
                resultCost = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + backetRefreshCost;
            }

            // The remainder is stored on the panel as lackMetho, negative when money is short.
            disassembleItem.lackMetho = remainMoney;

            control.Metho.SetText(resultCost, false);
        }
    }
}
