/*
 * Plugs one group of the level reward table, LimitedNew, into the shared LevelRewardBase strategy.
 * Its popup is the field's LevelRewardNewPopup, and leaving the tab closes that popup by group.
 */
using LevelRewardTable = Logic.NTable.NFlyweight.NLevelReward.LevelReward;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    internal class LevelRewardNew : LevelRewardBase
    {
        public override string Type { get { return "LevelRewardNew"; } }
        protected override LevelRewardTable.Flyweight.EGroup Group { get { return LevelRewardTable.Flyweight.EGroup.LimitedNew; } }
        protected override NGameObject.NObject.AObjectControl Popup { get { return NGameObject.NObject.Static.Instance.Field.LevelRewardNewPopup; } }

        public override void OnExit()
        {
            // Passes this strategy's own Group, so the same Close can also serve the other group
            // that shares this popup function.
            NGameProcess.NField.NFunction.LevelRewardNewPopup.Close(Group);
        }
    }
}
