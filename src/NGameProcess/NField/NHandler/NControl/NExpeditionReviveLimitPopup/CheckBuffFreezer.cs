/*
 * Toggles the buff-freezer checkbox on the revive-limit popup, whose state is the check icon's
 * active flag. Nothing happens when the revive limit has no remaining count. Turning the box on
 * requires at least one buff-freezer item in the bag; otherwise a localized system message is
 * shown and the box stays off. Turning it off needs no check, and Revive later reads the same icon
 * state.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionReviveLimitPopup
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

    public class CheckBuffFreezer : IHandler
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
            if (Entity.User.Expedition.ReviveLimit.RemainCount != 0)
            {
                global::ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight flyweight;
                // activeInHierarchy is the current checkbox value; the toggle below flips it.
                bool flag = field.ExpeditionReviveLimitPopup.Control.CheckIconObject.activeInHierarchy;
                if (!flag)
                {
                    int num = 0;
                    Item.BinaryFlyweight buffFreezerBinaryFlyweight = Item.Static.Instance.BuffFreezerBinaryFlyweight;
                    Bag.Sort sort = null;
                    // If the freezer item is not defined, or is absent from the bag's sort tree,
                    // the count stays 0.
                    if ((buffFreezerBinaryFlyweight != null) && Entity.User.Bag.SortTree.TryGetValue(buffFreezerBinaryFlyweight, out sort))
                    {
                        num = sort.StackCount;
                    }
                    if (num == 0)
                    {
                        // The same code is used to look up both the message type and the localized
                        // text.
                        flyweight = global::ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Revive_Not_Enough_BuffFreezer");
                        string message = global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Revive_Not_Enough_BuffFreezer");
                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
                        return;
                    }
                }
                // The icon is set from the state read at the start, so each accepted press flips
                // it once.
                field.ExpeditionReviveLimitPopup.Control.CheckIconObject.SetActive(!flag);
            }
        }
    }
}
