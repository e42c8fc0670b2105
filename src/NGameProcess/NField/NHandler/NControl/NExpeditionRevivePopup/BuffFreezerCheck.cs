/*
 * Toggles the buff-freezer checkbox on the expedition revive popup. Turning it on first counts
 * buff-freezer items in the user's bag; with none, a localized system message is shown and the box
 * stays off. Turning it off is always allowed. BtnRevive reads this icon's active state and passes
 * it with its revive request.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup
{
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NFeature.NProperty;
    using Logic.NTable.NFlyweight.NItem;
    using static Logic.Static;
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameProcess.NField.NFunction.NUI;
    using UIBase.NComponent.NList;
    using UIBase.NObject;
    using Bag = Logic.NFeature.NProperty.Bag;

    public class BuffFreezerCheck : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            bool flag = field.ExpeditionRevivePopup.Control.CheckIconObject.activeInHierarchy;
            if (!flag)
            {
                int num = 0;
                Item.BinaryFlyweight buffFreezerBinaryFlyweight = Item.Static.Instance.BuffFreezerBinaryFlyweight;
                Bag.Sort sort = null;
                // A missing freezer definition or a missing bag entry leaves the count at 0, which
                // is treated the same as an empty stack.
                if ((buffFreezerBinaryFlyweight != null) && Entity.User.Bag.SortTree.TryGetValue(buffFreezerBinaryFlyweight, out sort))
                {
                    num = sort.StackCount;
                }
                if (num == 0)
                {
                    // The same code is used to look up both the message type and the localized
                    // text.
                    ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Revive_Not_Enough_BuffFreezer");
                    string message = global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Revive_Not_Enough_BuffFreezer");
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
                    return;
                }
            }
            // The icon is flipped from the state read at the start, so each accepted press toggles
            // it once.
            field.ExpeditionRevivePopup.Control.CheckIconObject.SetActive(!flag);
        }
    }
}
