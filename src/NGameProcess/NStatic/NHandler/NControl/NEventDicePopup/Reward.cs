/*
 * Claims a dice event cycle reward when the button is released. It finds the dice event active now
 * and walks the account limiter's linked stock list for that event to the entry whose key is the
 * tapped reward index. It sends the claim request only if no such entry has a positive value.
 */
using System;
using NBase.NObject;
using NGameObject.NControl.NEventDicePopup;
using NGameObject.NObject.NStatic.NControl;
using Swift.Infra;
using UIBase.NComponent;
using UnityEngine;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NEventDicePopup
{
    public class Reward : NBase.NObject.IHandler
    {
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
            int rewardIndex = (int)global::UIBase.NComponent.Static.Instance.Temp.Key;
            global::System.DateTime serverTime = global::Swift.Infra.Clock.Static.ServerTime.LocalTime();
            global::Logic.NTable.NFlyweight.NEvent.Dice.Flyweight flyweight = Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance.GetActive(serverTime);
            if (flyweight == null)
            {
                return;
            }

            Logic.NFeature.NProperty.AccountLimiter.Stock node = Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.eventDiceCycleReward, flyweight.Index.Value);
            // For example, tapping index 2 with entries (1,1) then (2,0) finds value 0 and sends
            // the claim; an entry (2,1) counts as already claimed and nothing is sent.
            while (node != null)
            {
                if (node.key != rewardIndex)
                {
                    node = node.next;
                    continue;
                }

                break;
            }

            if (node != null && 0 < node.value)
            {
                return;
            }
            
            Logic.NPerform.NGame.NEvent.QA_DiceCycleReward.Send(flyweight.Index.Value, rewardIndex);
        }
    }
}
