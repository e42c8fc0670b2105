/*
 * A list row for a launching event reward, with its sprites and receive button. Task is the row's
 * task and stays null until assigned. state starts at Normal and is hidden from the Unity
 * inspector.
 */
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using Logic.NFeature.NProperty;
using static Logic.NFeature.NProperty.EventDuty;

namespace NGameObject.NControl.NLaunchingEventReward
{
    public class LaunchingEventRewardItem : UIListItem
    {
        public CUISprite Frame;
        public CUISprite Stamp;
        public CUISprite RecieveButtonSprite;
        public CUIButton ReceiveButton;

        public Task Task = null;

        [HideInInspector]
        public State state = State.Normal;

        [HideInInspector]
        public enum State
        {
            Normal,
            MissionComplete,
            Received,
            Expired,
        }
    }
}
