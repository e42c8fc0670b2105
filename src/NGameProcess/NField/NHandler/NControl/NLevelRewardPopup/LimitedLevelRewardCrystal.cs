/*
 * On release, checks the player's creation time against the group window of the flyweight in the
 * UI temp key. If the time is inside the window, it sends QA_LevelReward for that flyweight's
 * index; this is the same flow as LimitedLevelReward.
 */
using System;
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using Flyweight = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
using Logic.NPerform.NGame.NOperate;
using Swift.Infra;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
    public class LimitedLevelRewardCrystal : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // A null temp means no data is attached to the pressed control, so the handler does
            // nothing.
            if (null == UIBase.NComponent.Static.Instance.Temp)
                return;

            var flyweight = UIBase.NComponent.Static.Instance.Temp.Key as Flyweight;
            if (flyweight == null)
                return;

            var createTime = Logic.Static.Entity.User.Property.Player.CreateTime;
            // Both Begin and End are inclusive. A time outside them shows a system message instead
            // of sending the request.
            if (createTime < flyweight.group.Begin || createTime > flyweight.group.End)
            {
                SystemMessage.Notify("LevelRewardPopupNewCharacterReward");
                return;
            }

            QA_LevelReward.Send(flyweight.Index.Value);
        }

        public void OnLongDown()
        {
        }
    }
}
