/*
 * Adds a newly active duty to the user's duty state. It reads a duty index and a sub-index,
 * resolves the duty flyweight and its sub-task from the static table, and wraps both in a new
 * Duty.Task property. That property goes into a tree chosen by DutyType text and DutyKind value.
 * Daily and serial duties keep any existing entry and stop without an event, festival and weekly
 * content duties replace it, and otherwise GameDuty.Insert is raised with the sub-task flyweight.
 */
#region

using Logic.NEvent;
using static Logic.NEvent.Static;
using static Logic.NFeature.NProperty.Duty;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class SN_Insert : IPacket
    {
        public SN_Insert()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_Insert; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            // Wire order is a short duty index followed by an int sub-index.
            bool __state = reader.Read(out short dutyIndex);

            __state = reader.Read(out int subIndex);

            Trace.Assert(__assert == __state);

            NTable.NFlyweight.NDuty.Task.Flyweight dutyTask = NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

            if (null == dutyTask)
            {
                NSystem.Static.Trace.Fail("SN_Insert Wrong DutyIndex : " + dutyIndex);
                return;
            }

            NTable.NFlyweight.NDuty.Task.Flyweight task;
            // subIndex picks the step inside the duty's own TaskTree. An unknown step is traced
            // and nothing is stored or announced.
            if (!dutyTask.TaskTree.TryGetValue(subIndex, out task))
            {
                NSystem.Static.Trace.Fail("SN_Insert Wrong Duty SubIndex DutyIndex : "
                                 + dutyIndex + " SubIndex : " + subIndex);
                return;
            }

            // The property is built before the branch, so whichever tree is chosen receives one
            // object initialized from both the duty and its current step.
            var dutyTaskProperty = new Task();

            dutyTaskProperty.Initialize(dutyTask, task);

            // Type and kind are compared as exact strings. Any DutyType text other than Daily,
            // Festival or Weekly, including a different casing, falls through to the serial
            // branch.
            if ("Daily" == dutyTask.DutyType.Text)
            {
                //"일일
                if ("Contents" == dutyTask.DutyKind.Value)
                {
                    // 일일 임무 콘텐츠 트리
                    Task dailyContentsState;
                    // A daily content duty that is already present is kept as it is, and the
                    // packet ends without GameDuty.Insert.
                    if (Logic.Static.Entity.User.Property.Duty.DailyContentTaskTree.TryGetValue(dutyIndex, out dailyContentsState))
                        return;

                    Logic.Static.Entity.User.Property.Duty.DailyContentTaskTree.Add(dutyIndex, dutyTaskProperty);
                }
                else
                {
                    Task dailyState;
                    // Other daily duties go through SearchDailyTask and AddDailyTask rather than a
                    // tree directly. A duplicate here also ends without an event.
                    if (Logic.Static.Entity.User.Property.Duty.SearchDailyTask(dutyIndex, out dailyState))
                        return;
                    
                    Logic.Static.Entity.User.Property.Duty.AddDailyTask(dutyIndex, dutyTaskProperty);
                }
            }
            else if ("Festival" == dutyTask.DutyType.Text) // 축제
            {
                // Festival entries are replaced, so a repeated insert leaves the freshly built
                // property in the tree.
                if (Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.ContainsKey(dutyIndex))
                {
                    Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.Remove(dutyIndex);
                }
                Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.Add(dutyIndex, dutyTaskProperty);
            }
            else if ("Weekly" == dutyTask.DutyType.Text) // 주간
            {
                // Weekly duties whose kind is not Contents are stored nowhere, yet GameDuty.Insert
                // below still fires for them.
                if ("Contents" == dutyTask.DutyKind.Value)
                {
                    //주간 임무 컨텐츠 트리.
                    if (Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.ContainsKey(dutyIndex))
                    {
                        Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.Remove(dutyIndex);
                    }
                    Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.Add(dutyIndex, dutyTaskProperty);
                }
            }
            else // 주 임무.
            {
                Task serialState;
                // Serial duties keep an existing entry and skip the event, like the daily branch.
                if (Logic.Static.Entity.User.Property.Duty.SerialTaskTree.TryGetValue(dutyIndex, out serialState))
                    return;
                    
                Logic.Static.Entity.User.Property.Duty.SerialTaskTree.Add(dutyIndex, dutyTaskProperty);
            }

            // The event receives the step flyweight, not the property object or the duty index.
            GameDuty.Insert(task);
        }
    }
}
