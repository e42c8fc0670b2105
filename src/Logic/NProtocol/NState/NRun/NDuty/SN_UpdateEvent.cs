/*
 * Updates one account-wide event duty. It reads an int duty index, an int count and a received
 * flag, and checks the index against the dynamic EventDuty table. An account entry is created on
 * first sight, its count and received flag are overwritten, and GameDuty.OnEventUpdate is raised.
 */
#region

using System;
using Logic.NEvent;
using static Logic.NEvent.Static;
using static Logic.NFeature.NProperty.EventDuty;
using Logic.NTable.NDynamic;
using Logic.NTable.NFlyweight.NWorld;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class SN_UpdateEvent : IPacket
    {
        public SN_UpdateEvent()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_UpdateEvent; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            bool __state = reader.Read(out int dutyIndex);

            __state = reader.Read(out int dutyCount);

            __state = reader.Read(out bool received);
            Trace.Assert(__assert == __state);

            EventDuty.Container strings = NTable.NDynamic.Static.Instance.EventDutyContainer;

            // The index must exist in the dynamic EventDutyContainer rather than the static duty
            // flyweights; unknown indices are traced and ignored.
            EventDuty dutyRef = strings.Search(dutyIndex);

            if (null == dutyRef)
            {
                NSystem.Static.Trace.Fail("SN_UpdateEvent Wrong DutyIndex : " + dutyIndex);
                return;
            }

            // A new entry starts at count 0 and not received, keyed by the table row's Index, and
            // the packet's values then overwrite it below.
            if (!Logic.Static.Entity.Account.EventDuty.TaskTree.ContainsKey(dutyIndex))
            {
                var task = new Task();

                task.Index = dutyRef.Index;
                task.Count = 0;
                task.Received = false;

                Logic.Static.Entity.Account.EventDuty.TaskTree.Add(task.Index, task);
            }

            var dutyState = Logic.Static.Entity.Account.EventDuty.TaskTree[dutyIndex];

            // Values are replaced, not accumulated: a count of 3 followed by a count of 5 leaves
            // 5.
            dutyState.Count = dutyCount;
            dutyState.Received = received;

            GameDuty.OnEventUpdate(dutyState);
        }
    }
}
