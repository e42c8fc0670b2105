#region

using Logic.NEvent;
using Logic.NEvent.Static;
using Logic.NFeature.NProperty.Duty;
using Logic.NFeature.NProperty.Story;
using Logic.NSystem.Static;
using Logic.NTable.NFlyweight.NDuty.Task;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NWorld.Region;
using Logic.NTable.NScript;
using Logic.Static.Entity;
using UnityEngine;
using Trace = Swift.Infra.Trace;
using TraceSystem = Logic.NSystem.Static.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    /// <summary>
    /// Removes a duty from history by type.
    /// </summary>
    internal class SN_RemoveHistory : IPacket
    {
        public SN_RemoveHistory()
        {
        }

        public uint Code
        {
            get { return (uint) 268632996; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            bool __state = reader.Read(out short dutyIndex);

            Trace.Assert(__assert == __state);

            Task.Flyweight task = Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

            if (null == task)
            {
                TraceSystem.Fail("SN_RemoveHistory Wrong DutyIndex : " + dutyIndex);
                return;
            }

            // Daily content and weekly content history are not touched here: Daily always clears
            // the plain daily history, and Weekly falls through to the main history.
            if ("Daily" == task.DutyType.Text)
            {
                //"일일
                User.Property.Duty.DailyHistoryTree.Remove(dutyIndex);
            }
            else if ("Festival" == task.DutyType.Text) // 축제
            {
                User.Property.Duty.FestivalHistoryTree.Remove(dutyIndex);
            }
            else
            {
                User.Property.Duty.SerialHistoryTree.Remove(dutyIndex);
            }


            // The event is raised whether or not anything was removed.
            GameDuty.RemoveHistory(dutyIndex);
        }
    }
}
