/*
 * Runs a timed banquet overlay. Open switches the background music to a mini-game track, shows the
 * minute, second and total texts, and records an end time. LateUpdate then redraws the remaining
 * minutes and seconds each frame and calls Close once the time has run out. Close restores the
 * current world's music and hides everything again, and SetExp updates the total shown in between.
 * timeStart and playEndTime are the state that Open sets and Close clears.
 */
using System;

using Swift.Infra.Clock;

using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NWorld;

using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class GuildBanquetTimer : UnityEngine.MonoBehaviour
    {
        private bool timeStart;
        public CUIText TextMinute;
        public CUIText TextSecond;
        public CUIText TotalExpedition;
        /// <summary>
        /// DateTime.MinValue marks that no countdown is running; Close puts it back.
        /// </summary>
        private DateTime playEndTime = DateTime.MinValue;

        /// <summary>
        /// Uses activeInHierarchy, so this is also false when a parent is inactive; SetExp relies
        /// on it to drop updates while hidden.
        /// </summary>
        public bool IsOpen()
        {
            return gameObject.activeInHierarchy;
        }

        public void Open(DateTime playEndTime)
        {
            // BGM : 미니게임국.
            {
                NBase.NObject.NFlyweight.Asset asset;
                asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/BGM/miniGameStation", true);
                NBase.NObject.Static.Instance.SceneSound.PlayBGM(asset);
            }

            // 디지털로 바꾸기.
            NGameProcess.NField.NHandler.NControl.Common.SetDigitFont(gameObject);

            gameObject.SetActive(true);

            TextMinute.SetActive(true);
            TextSecond.SetActive(true);
            TotalExpedition.SetActive(true);

            TotalExpedition.SetText("0");

            // 타임 시작.
            timeStart = true;
            this.playEndTime = playEndTime;
        }

        public void SetExp(int exp)
        {
            if (!IsOpen())
            {
                return;
            }

            TotalExpedition.SetText(exp);
        }

        public void Close()
        {
            // BGM : 현재월드의 것.
            {
                Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight entityWorld;
                entityWorld = Logic.Static.Entity.User.Property.World.Flyweight;

                // Music is first stopped with null. The track of the world the user is currently
                // in is then looked up by index in the client table and played.
                NBase.NObject.Static.Instance.SceneSound.PlayBGM(null);

                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight clientWorld;
                clientWorld = ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(entityWorld.Index);
                NBase.NObject.Static.Instance.SceneSound.PlayBGM(clientWorld.BgmAssetFlyweight);
            }

            // 타임 종료.
            timeStart = false;
            playEndTime = DateTime.MinValue;

            gameObject.SetActive(false);

            TextMinute.SetActive(false);
            TextSecond.SetActive(false);
            TotalExpedition.SetActive(false);

            TotalExpedition.SetText("0");
        }

        private void LateUpdate()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (!timeStart)
            {
                return;
            }

            TextMinute.SetText("00");
            TextSecond.SetText("00");

            // Remaining time is measured against the server clock converted with LocalTime, so the
            // playEndTime given to Open must be in that same local time base.
            DateTime clientNowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            TimeSpan playRemainTimeSpan = this.playEndTime - clientNowTime;

            // Minutes are the truncated total and seconds the 0–59 component: 2 min 30.6 s left
            // gives 2 and 30. Just past the end, e.g. -0.5 s, both are still 0, so Close fires
            // only once the span reaches -1 s and Seconds turns negative.
            int minute = (int)playRemainTimeSpan.TotalMinutes;
            int second = playRemainTimeSpan.Seconds;

            if (0 > minute || 0 > second)
            {
                minute = 0;
                second = 0;

                Close();
                return;
            }

            string messageFormat;

            messageFormat = Language.Static.Instance.GetMessage("MainInterface_GuildBanquet_Minute");
            TextMinute.SetText(string.Format(messageFormat, minute));

            messageFormat = Language.Static.Instance.GetMessage("MainInterface_GuildBanquet_Second");
            TextSecond.SetText(string.Format(messageFormat, second));
        }
    }
}
