/*
 * Plugs its own group of the level reward table into the shared LevelRewardBase strategy, with its
 * own field popup.
 */
using LevelRewardTable = Logic.NTable.NFlyweight.NLevelReward.LevelReward;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    internal class LevelRewardNew_20170831 : LevelRewardBase
    {
        public override string Type { get { return "LevelRewardNew_20170831"; } }
        protected override LevelRewardTable.Flyweight.EGroup Group { get { return LevelRewardTable.Flyweight.EGroup.LevelRewardNew_20170831; } }
        protected override NGameObject.NObject.AObjectControl Popup { get { return NGameObject.NObject.Static.Instance.Field.LevelRewardNewPopup_20170831; } }

        public override void OnExit()
        {
            // It reuses the Close of LevelRewardNewPopup and passes Group, so the function is told
            // which of the groups that share it to close.
            NGameProcess.NField.NFunction.LevelRewardNewPopup.Close(Group);
        }
    }
}
