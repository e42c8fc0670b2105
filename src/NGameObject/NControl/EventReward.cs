/*
 * Reward control that registers no back button and has no other behaviour.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class EventReward : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
