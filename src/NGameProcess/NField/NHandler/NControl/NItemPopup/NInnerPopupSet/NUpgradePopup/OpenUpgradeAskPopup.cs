/*
 * Checks whether the selected item can be upgraded and whether the player can pay for it, then
 * opens either a shortfall notice or the upgrade question. Refusals show the same system message.
 * The cost row is looked up by the next level. Money is compared with the upgrade tab's current
 * cost, and any required material item is counted from the bag's sort tree.
 */
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class OpenUpgradeAskPopup : NBase.NObject.IHandler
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.Item logicItem = NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectedItem;

            // An item with no next default flyweight has no level to move to, so it is refused
            // just like a missing item or equip part.
            if ((null == logicItem) ||
                (null == logicItem.Equip) ||
                (null == logicItem.Equip.DefaultFlyweight) ||
                (null == logicItem.Equip.DefaultFlyweight.Next))
            {
                SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }
            
            // The upgrade is refused when the item's upgrade data is the null entry or the level
            // has reached the cap. For example, MaxLevel 10 with level 10 is refused.
            if ((true == logicItem.Base.Flyweight.Equip.Upgrade.Null) ||
                (logicItem.Base.Flyweight.Equip.Upgrade.MaxLevel <= logicItem.Equip.DefaultFlyweight.Level))
            {
                SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }

            Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight flyweight = null;
            // The cost is keyed by the level being reached. A level 4 item looks up entry 5, and a
            // missing entry is refused.
            logicItem.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(logicItem.Equip.DefaultFlyweight.Next.Level, out flyweight);
            if (flyweight == null)
            {
                SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }

            ulong lackMetho = 0;
            // The subtraction only happens when the cost exceeds the money held. For example, a
            // cost of 1500 against 1000 held leaves lackMetho at 500, while enough money leaves it
            // at 0 with no underflow.
            if (field.ItemPopupUpgradePopup.Control.UpgradeTab.CurrentMetho > Logic.Static.Entity.User.Bag.Money)
            {
                lackMetho = (ulong)field.ItemPopupUpgradePopup.Control.UpgradeTab.CurrentMetho - (ulong)Logic.Static.Entity.User.Bag.Money;
            }
        
            int lackItemCount = 0;
            if (null != flyweight.Item)
            {
                int haveItemCount = 0;
                Logic.NFeature.NProperty.Bag.Sort sort = null;
                // With no sort entry the player has none of the item, so the count stays 0. For
                // example, needing 3 with 1 held gives lackItemCount 2.
                Logic.Static.Entity.User.Bag.SortTree.TryGetValue(flyweight.Item, out sort);
                if (null != sort)
                {
                    haveItemCount = sort.StackCount;
                }

                if (flyweight.ItemCount.Value > haveItemCount)
                {
                    lackItemCount = flyweight.ItemCount.Value - haveItemCount;
                }
            }

            // Any shortfall shows the notice with both missing amounts. Otherwise the ask window
            // gets the full money cost and the item count needed.
            if ((0 < lackMetho) || 
                (0 < lackItemCount))
            {
                NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenUpgradeNoticePopup(lackMetho, lackItemCount);
            }
            else
            {
                NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenUpgradeAskPopup((ulong)field.ItemPopupUpgradePopup.Control.UpgradeTab.CurrentMetho, flyweight.ItemCount.Value);
            }
        }
    }
}
