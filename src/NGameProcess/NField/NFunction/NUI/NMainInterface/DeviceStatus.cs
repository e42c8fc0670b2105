/*
 * Keeps the main interface's clock label and network icons current, with each refresh throttled by
 * its own last-update tick stored on the device status control. Update is the entry point and runs
 * the clock step before the network step. Both steps return without doing anything until the main
 * interface and its control exist. The clock rewrites its label only when the hour or minute
 * differs from the values last written, which are kept in static fields shared by every call.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using System;
    using NGameObject.NObject;
    using Swift.Infra.Clock;
    using UnityEngine;

    static public class DeviceStatus
    {
        #region set value

        //----------------------------------------------------------------------

        static private int prevHour;
        static private int prevMin;

        static private void UpdateCurrentTime()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (null == field.MainInterface)
            {
                return;
            }

            if (null == field.MainInterface.Control)
            {
                return;
            }

            NGameObject.NControl.NMainInterface.DeviceStatus deviceStatus =
                field.MainInterface.Control.DeviceStatus;

            UInt64 tick = (UInt64)Ticker.TickCount;
            // The subtraction is unsigned, so a stored tick larger than the current one wraps to a
            // huge delta and lets the update through. For example, last tick 5000 and now 5600
            // gives 600, which is below 1000, so the method returns.
            UInt64 deltaTick = tick - deviceStatus.CurrentTimeUpdateLastTick;
            if (deltaTick < 1 * 1000)
            {
                // １秒毎に制限
                return;
            }

            // The tick is stored before the hour and minute comparison, so a call that ends with
            // no label change still restarts the one-second window.
            deviceStatus.CurrentTimeUpdateLastTick = tick;

            var dateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            if (prevHour == dateTime.Hour &&
                prevMin == dateTime.Minute)
            {
                // 最後に更新した時間と現在の時間が異なる場合だけ更新する
                return;
            }

            prevHour = dateTime.Hour;
            prevMin = dateTime.Minute;

            // The "00" format pads each part to two digits, so hour 9 and minute 5 become "09:05".
            string format = "{0:00}:{1:00}";
            string text = string.Format(format, dateTime.Hour, dateTime.Minute);
            deviceStatus.CurrentTime.SetText(text);
        }

        static private void UpdateNetwork()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (null == field.MainInterface)
            {
                return;
            }

            if (null == field.MainInterface.Control)
            {
                return;
            }

            NGameObject.NControl.NMainInterface.DeviceStatus deviceStatus =
                field.MainInterface.Control.DeviceStatus;

            UInt64 tick = (UInt64)Ticker.TickCount;
            UInt64 deltaTick = tick - deviceStatus.NetworkUpdateLastTick;
            if (deltaTick < 10 * 1000)
            {
                // 10秒毎に制限
                return;
            }

            // The ten-second window restarts here, before reachability is read, so every later
            // branch is covered by the same throttle.
            deviceStatus.NetworkUpdateLastTick = tick;

            // Each branch sets both icons, so at most one of them is shown at a time.
            if (NetworkReachability.NotReachable == Application.internetReachability)
            {
                deviceStatus.NetworkLTE3G.SetActive(false);
                deviceStatus.NetworkWIFI.SetActive(false);
                return;
            }

            if (NetworkReachability.ReachableViaLocalAreaNetwork ==
                Application.internetReachability)
            {
                deviceStatus.NetworkLTE3G.SetActive(false);
                deviceStatus.NetworkWIFI.SetActive(true);
                return;
            }

            if (NetworkReachability.ReachableViaCarrierDataNetwork ==
                Application.internetReachability)
            {
                deviceStatus.NetworkWIFI.SetActive(false);
                deviceStatus.NetworkLTE3G.SetActive(true);
                return;
            }
        }

        /// <summary>
        /// Each step checks its own throttle, so calling this often costs little more than two tick
        /// comparisons.
        /// </summary>
        static public void Update()
        {
            UpdateCurrentTime();
            UpdateNetwork();
        }

        //----------------------------------------------------------------------

        #endregion set value
    }
}
