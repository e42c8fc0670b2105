
/*
 * Shows one of two waiting-room panels, private or public, each in either a master view or an
 * entry view. The open calls call Enable(false), record the choice and set a due tick 1000 ticks
 * past Ticker.TickCount. LateUpdate polls those flags every frame. Once the tick is reached it
 * shows the chosen panel, hides the other panel and the exit object, and clears the pending state.
 * The public room can also open at once. ChangeMaster and Close act on whichever panel is
 * currently shown.
 */
using System;
using Swift.Infra.Clock;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteWaitRoom : IControl
    {
        public GameObject PrivateRoomGameObject;
        public NEliteWaitRoom.PrivateRoom PrivateRoom;

        public GameObject PublicRoomGameObject;
        public NEliteWaitRoom.PublicRoom PublicRoom;

        public GameObject ExitObject;
        public NEliteWaitRoom.Exit Exit;

        public NEliteWaitRoom.InvitePopup InvitePopup;

        public bool isMaster { get; set; }
        public bool delayOpenPrivate { get; set; }
        public UInt64 delayOpenPrivateTick { get; set; }
        public UInt32 waitsec { get; set; }
        public bool delayOpenPublic { get; set; }
        public UInt64 delayOpenPublicTick { get; set; }

        public override void SetBackButton()
        {
        }

        public void OpenPrivateRoom(bool master)
        {
            Enable(false);
            isMaster = master;
            delayOpenPrivate = true;
            // The room opens on the first LateUpdate at or after this tick, not here.
            delayOpenPrivateTick = (ulong)Ticker.TickCount + 1000; 
        }

        private void UpdateOpenPrivateRoom()
        {
            if (!delayOpenPrivate)
            {
                return;
            }

            UInt64 nowTick = (ulong)Ticker.TickCount;
            if (nowTick < delayOpenPrivateTick)
            {
                return;
            }

            // The master flag picks which of the two child objects is visible.
            if (isMaster)
            {
                PrivateRoom.MasterObject.SetActive(true);
                PrivateRoom.EntryObject.SetActive(false);
            }
            else
            {
                PrivateRoom.MasterObject.SetActive(false);
                PrivateRoom.EntryObject.SetActive(true);
            }

            ExitObject.SetActive(false);
            PrivateRoomGameObject.SetActive(true);
            PublicRoomGameObject.SetActive(false);

            // Only the master view calls PrivateRoom.Open.
            if (isMaster)
            {
                PrivateRoom.Open();
            }

            // All pending state is reset so the next LateUpdate returns early and a later open
            // starts clean.
            isMaster = false;
            delayOpenPrivate = false;
            delayOpenPrivateTick = 0;
        }

        public void OpenPublicRoom(bool delay, bool master, UInt32 waitSecond)
        {
            Enable(false);
            isMaster = master;
            // This is set before the branch so both the immediate and the delayed paths show it on
            // the button.
            PublicRoom.InitExtendSec = waitSecond;
            if (!delay)
            {
                NoDelayOpenPublicRoom(waitSecond);
                return;
            }

            UInt32 delaytick = 1000;
            // The countdown is shortened by the delay in whole seconds, so waitSecond 30 becomes
            // 29 when the panel finally appears.
            waitsec = waitSecond - delaytick / 1000;
            delayOpenPublic = true;
            delayOpenPublicTick = (ulong)Ticker.TickCount + delaytick;
        }

        private void NoDelayOpenPublicRoom(uint waitSecond)
        {
            if (isMaster)
            {
                PublicRoom.MasterObject.SetActive(true);
                PublicRoom.EntryObject.SetActive(false);
            }
            else
            {
                PublicRoom.MasterObject.SetActive(false);
                PublicRoom.EntryObject.SetActive(true);
            }

            ExitObject.SetActive(false);
            PrivateRoomGameObject.SetActive(false);
            PublicRoomGameObject.SetActive(true);

            // The button shows the full InitExtendSec, while the countdown may start from the
            // already reduced value.
            PublicRoom.TextBtnSecond.SetText(PublicRoom.InitExtendSec.ToString(), false);
            PublicRoom.SetCountDown(waitSecond);
        }

        private void UpdateOpenPublicRoom()
        {
            if (!delayOpenPublic)
            {
                return;
            }

            UInt64 nowTick = (ulong)Ticker.TickCount;
            if (nowTick < delayOpenPublicTick)
            {
                return;
            }
            // This reuses the immediate path, passing the reduced seconds stored when the delay
            // began.
            NoDelayOpenPublicRoom(waitsec);

            waitsec = 0;
            delayOpenPublic = false;
            delayOpenPublicTick = 0;
        }

        public void Close()
        {
            PrivateRoomGameObject.SetActive(false);
            PublicRoomGameObject.SetActive(false);
            ExitObject.SetActive(false);
            Disable();
        }

        /// <summary>
        /// It flips the visible panel to master view without clearing any pending delayed open.
        /// </summary>
        public void ChangeMaster(uint waitSecond)
        {
            // If the private panel is not active in the hierarchy, the public panel is assumed and
            // its countdown restarts.
            if (PrivateRoomGameObject.activeInHierarchy)
            {
                PrivateRoom.MasterObject.SetActive(true);
                PrivateRoom.EntryObject.SetActive(false);
            }
            else
            {
                PublicRoom.MasterObject.SetActive(true);
                PublicRoom.EntryObject.SetActive(false);
                PublicRoom.SetCountDown(waitSecond);
            }
        }

        /// <summary>
        /// Unity calls this each frame after Update, and each check returns early unless its open
        /// is pending.
        /// </summary>
        void LateUpdate()
        {
            UpdateOpenPrivateRoom();
            UpdateOpenPublicRoom();
        }
    }
}
