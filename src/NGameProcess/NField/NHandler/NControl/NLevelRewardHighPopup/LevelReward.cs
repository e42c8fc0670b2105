/*
 * Claims one level reward. The tapped row's table entry is read from UIBase's static Temp, the
 * character's creation time is checked, and then the claim request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardHighPopup
{
    public class LevelReward : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            if (null == UIBase.NComponent.Static.Instance.Temp)
            {
                return;
            }

            // A null Temp, or a Key that is not a LevelReward Flyweight, ends the tap silently.
            var feature = UIBase.NComponent.Static.Instance.Temp.Key as Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
            if (null == feature)
            {
                return;
            }

            var player = Logic.Static.Entity.User.Property.Player;
            var createTime = player.CreateTime;
            // The character's creation time must fall within the reward group's Begin to End
            // range, with both ends included. Otherwise a failure notice shows and no request is
            // sent.
            if (createTime < feature.group.Begin || createTime > feature.group.End)
            {
                NField.NFunction.NUI.SystemMessage.Notify("LevelRewardFail_CharacterCreateTime");
                return;
            }

            // The claim request sends only the reward's table Index.
            Logic.NPerform.NGame.NOperate.QA_LevelReward.Send(feature.Index.Value);
        }

        public void OnLongDown()
        {
        }
    }
}
