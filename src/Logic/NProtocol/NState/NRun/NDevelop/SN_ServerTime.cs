/*
 * Reads year, month, day, hour and minute as ints and passes them to GameDevelop.OnServerTime as a
 * DateTime with zero seconds.
 */
#region

using System;
using static Logic.NEvent.Static;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    internal class SN_ServerTime : IPacket
    {
        public SN_ServerTime()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Develop.SN_ServerTime; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            int targetYear, targetDay;
            bool __state = reader.Read(out targetYear);
            __state = reader.Read(out int targetMonth);
            __state = reader.Read(out targetDay);
            __state = reader.Read(out int targetHour);
            __state = reader.Read(out int targetMinute);

            // Only the result of the last read, the minute, is tested here.
            if (!__state)
                return;

            // The DateTime constructor throws ArgumentOutOfRangeException for parts out of range,
            // such as month 13 or day 31 in April.
            var targetTime = new DateTime(targetYear, targetMonth, targetDay, targetHour, targetMinute, 0);
            GameDevelop.OnServerTime(targetTime);
        }
    }
}
