/*
 * Sets up LevelRewardBase for the Normal level reward group and the field's LevelRewardPopup;
 * leaving the tab closes that popup through the field's LevelRewardPopup function.
 */
using LevelRewardTable = Logic.NTable.NFlyweight.NLevelReward.LevelReward;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    internal class LevelReward : LevelRewardBase
    {
        public override string Type { get { return "LevelReward"; } }
        protected override LevelRewardTable.Flyweight.EGroup Group { get { return LevelRewardTable.Flyweight.EGroup.Normal; } }
        protected override NGameObject.NObject.AObjectControl Popup { get { return NGameObject.NObject.Static.Instance.Field.LevelRewardPopup; } }

        public override void OnExit()
        {
            NGameProcess.NField.NFunction.LevelRewardPopup.Close();
        }
    }
}
