/*
 * Handles the festival reward answer. On success it reads a short subtype and records it, with the
 * current server time as local time, in the account's ReceivedFestivalReward record. It then
 * raises GameDuty.OnFestivalReward.
 */
#region

using Logic.NEvent;
using static Logic.NEvent.Static;
using Logic.NTable.NFlyweight.NReward;
using Logic.NTable.NFlyweight.NWorld;
using Swift.Infra.Clock;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class QA_FestivalReward : IPacket
    {
        public QA_FestivalReward()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.QA_FestivalReward; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            using (var ack = new Code.Ack(reader))
            {
                // A failed ack returns without raising any failure event.
                if (!ack.Success)
                    return;

                bool __state = reader.Read(out short subType);

                Trace.Assert(__assert == __state);

                // Time and subtype are stored before the event fires, so handlers already see the
                // updated record.
                Logic.Static.Entity.Account.TimeRecord.ReceivedFestivalReward.dateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                Logic.Static.Entity.Account.TimeRecord.ReceivedFestivalReward.subType = subType;


                GameDuty.OnFestivalReward(subType);
            }
        }
    }
}
