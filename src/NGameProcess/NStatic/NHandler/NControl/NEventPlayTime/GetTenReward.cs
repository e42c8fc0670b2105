/*
 * On release, looks up the play-time event active now and requests the reward whose minutes come
 * from the RewardSub in the UI temp key.
 */
using System;
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NEventPlayTime
{
    public class GetTenReward : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            DateTime serverNow = global::Swift.Infra.Clock.Static.ServerTime.LocalTime();
            var activeTable = Logic.NTable.NFlyweight.NEvent.PlayTime.Static.Instance.GetActive(serverNow);
            if (activeTable == null) { return; }

            // Minutes come from the stored entry, so this handler and its sibling reward handlers
            // send alike.
            var key = UIBase.NComponent.Static.Instance.Temp.Key as Logic.NTable.NFlyweight.NEvent.PlayTime.Flyweight.RewardSub;
            Logic.NPerform.NGame.NEvent.QA_PlayTimeEventReward.Send(activeTable.Index.Value, key.Minutes.Value);
        }
    }
}
