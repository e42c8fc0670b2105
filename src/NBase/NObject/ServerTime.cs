/*
 * Estimates server time by adding the real time elapsed since Open to the server time passed to
 * Open.
 */
using System;
using Swift.Infra.Clock;
using UnityEngine;

namespace NBase.NObject
{
    public class ServerTime : IServerTime
    {
        private DateTime InitTime;
        private long InitTick;

        public void Open(DateTime serverTime)
        {
            this.InitTime = serverTime;

            this.InitTick = (long)(Time.realtimeSinceStartup * 1000.0f);
        }
        public DateTime LocalTime()
        {
            long ms = (long)(Time.realtimeSinceStartup * 1000.0f);
            // Example: Open at 12.5 s stores 12500; a call at 15.0 s gives d = 2500, so the server
            // time plus 2.5 s.
            long d = ms - this.InitTick;

            return this.InitTime.AddTicks(d * TimeSpan.TicksPerMillisecond);
        }
    }
}
