using NGameObject.NControl;
using LevelRewardTable = Logic.NTable.NFlyweight.NLevelReward.LevelReward;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    /// <summary>
    /// A level reward tab, for one group of the level reward table: shown in the field while a
    /// reward of the group is not taken, marked while one is due at the character's level. The
    /// field's popup opens on the server's answer to the read.
    /// </summary>
    internal abstract class LevelRewardBase : IStrategy
    {
        public abstract string Type { get; }
        protected abstract LevelRewardTable.Flyweight.EGroup Group { get; }
        protected abstract NGameObject.NObject.AObjectControl Popup { get; }

        private bool exists(bool dueOnly)
        {
            if (null == NGameObject.NObject.Static.Instance.Field) { return false; }
            int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in LevelRewardTable.Static.Instance.Container)
            {
                var reward = flyweight as LevelRewardTable.Flyweight;
                if (Group != reward.eGroup || null != Logic.Static.Entity.Account.LevelRewardHistory.Search(reward.Index.Value)) { continue; }
                if (false == dueOnly || reward.Level.Value <= level) { return true; }
            }
            return false;
        }

        public bool IsVisible()
        {
            return exists(false);
        }

        public bool IsReward()
        {
            return exists(true);
        }

        public IControl GetControl()
        {
            return (null == NGameObject.NObject.Static.Instance.Field || null == Popup) ? null : Popup.GetControl();
        }

        public void OnEntry()
        {
            Logic.NPerform.NGame.NOperate.QA_ReadLevelReward.Send();
        }

        public abstract void OnExit();
    }
}
