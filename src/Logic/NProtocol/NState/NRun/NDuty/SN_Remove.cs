/*
 * Drops a duty from the user's active state and raises GameDuty.Remove with the index. It reads a
 * short duty index and resolves its flyweight only to learn the DutyType and DutyKind. The entry
 * is removed from the matching active tree, and history trees are left alone.
 */
#region

using Task = Logic.NTable.NFlyweight.NDuty.Task;
using Logic.NEvent;
using static Logic.NEvent.Static;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class SN_Remove : IPacket
    {
        public SN_Remove()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_Remove; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            bool __state = reader.Read(out short dutyIndex);

            Trace.Assert(__assert == __state);

            // The table lookup exists only to choose the tree. An unknown index is traced, and
            // nothing is removed or announced.
            Task.Flyweight task = Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

            if (null == task)
            {
                NSystem.Static.Trace.Fail("SN_Remove Wrong DutyIndex : " + dutyIndex);
                return;
            }

            if ("Daily" == task.DutyType.Text)
            {
                if ("Contents" == task.DutyKind.Value)    // 컨텐츠
                {
                    Logic.Static.Entity.User.Property.Duty.DailyContentTaskTree.Remove(dutyIndex);
                }
                else
                {
                    // Non-content daily duties are removed through RemoveDailyTask, the
                    // counterpart of AddDailyTask used on insert.
                    Logic.Static.Entity.User.Property.Duty.RemoveDailyTask(dutyIndex);
                }
            }
            else if ("Festival" == task.DutyType.Text) // 축제
            {
                Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.Remove(dutyIndex);
            }
            else if ("Weekly" == task.DutyType.Text) // 주간
            {
                // Weekly duties of another kind have no active tree, so only the event below is
                // raised for them.
                if ("Contents" == task.DutyKind.Value)    // 컨텐츠
                {
                    Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.Remove(dutyIndex);
                }
            }
            else // 주 임무.
            {
                Logic.Static.Entity.User.Property.Duty.SerialTaskTree.Remove(dutyIndex);
            }

            // The event gets the raw index and fires whether or not a tree held an entry for it.
            GameDuty.Remove(dutyIndex);
        }
    }
}
