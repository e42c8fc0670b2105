/*
 * Plugs the Limited group of the level reward table into the shared LevelRewardBase strategy,
 * shown with the field's LimitedLevelRewardPopup.
 */
using LevelRewardTable = Logic.NTable.NFlyweight.NLevelReward.LevelReward;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    internal class LimitedLevelReward : LevelRewardBase
    {
        public override string Type { get { return "LimitedLevelReward"; } }
        protected override LevelRewardTable.Flyweight.EGroup Group { get { return LevelRewardTable.Flyweight.EGroup.Limited; } }
        protected override NGameObject.NObject.AObjectControl Popup { get { return NGameObject.NObject.Static.Instance.Field.LimitedLevelRewardPopup; } }

        public override void OnExit()
        {
            // Unlike the LevelRewardNew strategies, this Close takes no group, so the popup closed
            // is fixed by the function itself.
            NGameProcess.NField.NFunction.LevelRewardPopup.CloseLimitedPopup();
        }
    }
}
