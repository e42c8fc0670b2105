/*
 * Checks whether the selected star force item can be upgraded and what it still lacks, then opens
 * one of two popups. The item is refused with Upgrade_ImpossibleItem if it is missing equip data
 * or a next level, has a null upgrade table, has already reached MaxLevel, or has no cost row for
 * the next level. Otherwise the money and material shortfalls are computed. Any shortfall opens
 * the notice popup with those amounts; none opens the ask popup with the full cost.
 */
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NControl.NStarforceTransmission;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class OpenUpgradeAskPopup : NBase.NObject.IHandler
    {
        public OpenUpgradeAskPopup()
        {
        }

        #region IHandler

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

            // 강화할 아이템
            Logic.NFeature.Item item = NFunction.StarforceUpgrade.SelectedItem;

            // 강화 테이블 체크
            if (null == item || null == item.Equip || null == item.Equip.DefaultFlyweight || null == item.Equip.DefaultFlyweight.Next || true == item.Base.Flyweight.Equip.Upgrade.Null || item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.DefaultFlyweight.Level)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }

            // 강화 정보
            Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight costFlyweight = null;
            // Cost rows are keyed by the next level's number. TryGetValue leaves costFlyweight
            // null when no row exists, and the next check refuses that case.
            item.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(item.Equip.DefaultFlyweight.Next.Level, out costFlyweight);
            if (null == costFlyweight)
            {
                // 강화 정보 없음
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }

            // 부족한 비용 / 재료
            ulong money = 0;
            int stack = 0;

            // 강화 비용이 부족한지 체크
            int upgradeCost = field.StarforceUpgrade.Control.UpgradeTab.CurrentMetho;
            if (upgradeCost > Logic.Static.Entity.User.Bag.Money)
            {
                // The money shortfall is the cost minus the money held; for example, a cost of
                // 5000 with 3200 held gives 1800.
                money = (ulong)upgradeCost - (ulong)Logic.Static.Entity.User.Bag.Money;
            }

            // 강화 재료 부족한지 체크
            if (null != costFlyweight.Item)
            {
                int currentStack = 0;
                Logic.NFeature.NProperty.Bag.Sort bagSort = null;
                Logic.Static.Entity.User.Bag.SortTree.TryGetValue(costFlyweight.Item, out bagSort);
                if (null != bagSort)
                {
                    currentStack = bagSort.StackCount;
                }

                // Held material is the bag's stack count for the cost item, or 0 when the bag has
                // none. For example, 3 needed with 1 held gives a shortfall of 2.
                if (costFlyweight.ItemCount.Value > currentStack)
                {
                    stack = (int)costFlyweight.ItemCount.Value - currentStack;
                }
            }

            // 강화 주의 팝업
            if (0 < money || 0 < stack)
            {
                NFunction.StarforceUpgrade.OpenUpgradeNoticePopup(money, stack);
                return;
            }
            else
            {
                // The ask popup receives the full upgrade cost and item count, not a shortfall.
                NFunction.StarforceUpgrade.OpenUpgradeAskPopup((ulong)field.StarforceUpgrade.Control.UpgradeTab.CurrentMetho, costFlyweight.ItemCount.Value);
            }
        }
        #endregion
    }
}
