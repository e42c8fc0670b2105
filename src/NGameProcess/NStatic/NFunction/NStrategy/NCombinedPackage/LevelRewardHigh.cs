/*
 * Sets up LevelRewardBase for the LimitedHigh level reward group and the field's
 * LevelRewardHighPopup; leaving the tab closes that popup through the field's LevelRewardHighPopup
 * function.
 */
using LevelRewardTable = Logic.NTable.NFlyweight.NLevelReward.LevelReward;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    internal class LevelRewardHigh : LevelRewardBase
    {
        public override string Type { get { return "LevelRewardHigh"; } }
        protected override LevelRewardTable.Flyweight.EGroup Group { get { return LevelRewardTable.Flyweight.EGroup.LimitedHigh; } }
        protected override NGameObject.NObject.AObjectControl Popup { get { return NGameObject.NObject.Static.Instance.Field.LevelRewardHighPopup; } }

        public override void OnExit()
        {
            NGameProcess.NField.NFunction.LevelRewardHighPopup.Close();
        }
    }
}
