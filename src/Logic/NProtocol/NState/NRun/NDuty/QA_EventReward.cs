/*
 * Handles the answer to an event reward request. A failed ack passes its error to
 * GameDuty.OnEventRewardFail. On success it reads the event duty index, marks the matching account
 * event task as received and raises GameDuty.OnEventReward with that task.
 */
#region

using Logic.NEvent;
using static Logic.NEvent.Static;
using static Logic.NFeature.NProperty.EventDuty;
using Logic.NTable.NFlyweight.NReward;
using Logic.NTable.NFlyweight.NWorld;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class QA_EventReward : IPacket
    {
        public QA_EventReward()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.QA_EventReward; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            // The ack is built from the reader before any payload read, and the using block
            // disposes it on every return path, including the early ones.
            using (var ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    GameDuty.OnEventRewardFail(ack.Error);
                    return;
                }

                bool __state = reader.Read(out int dutyIndex);

                Trace.Assert(__assert == __state);

                // An unknown index is reported to both trace sinks and returns before any task is
                // marked, so no success event fires.
                if (!Logic.Static.Entity.Account.EventDuty.TaskTree.ContainsKey(dutyIndex))
                {
                    NSystem.Static.Trace.Fail("QA_EventReward Invalid dutyIndex : " + dutyIndex);
                    Trace.Fail("Invalid dutyIndex : " + dutyIndex);
                    return;
                }

                Task task = Logic.Static.Entity.Account.EventDuty.TaskTree[dutyIndex];
                task.Received = true;

                GameDuty.OnEventReward(task);
            }
        }
    }
}
