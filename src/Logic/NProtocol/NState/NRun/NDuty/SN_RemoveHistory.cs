/*
 * Deletes a duty from the user's history. It reads a short duty index, resolves its flyweight and
 * removes it from the daily, festival or serial history tree by DutyType text. It then raises
 * GameDuty.RemoveHistory with the index.
 */
#region

using Logic.NEvent;
using static Logic.NEvent.Static;
using static Logic.NFeature.NProperty.Duty;
using Logic.NTable.NFlyweight.NWorld;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class SN_RemoveHistory : IPacket
    {
        public SN_RemoveHistory()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_RemoveHistory; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            bool __state = reader.Read(out short dutyIndex);

            Trace.Assert(__assert == __state);

            NTable.NFlyweight.NDuty.Task.Flyweight task = NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

            if (null == task)
            {
                NSystem.Static.Trace.Fail("SN_RemoveHistory Wrong DutyIndex : " + dutyIndex);
                return;
            }

            // Only DutyType picks the tree here; DutyKind is not read, so every daily duty is
            // removed from DailyHistoryTree.
            if ("Daily" == task.DutyType.Text)
            {
                //"일일
                Logic.Static.Entity.User.Property.Duty.DailyHistoryTree.Remove(dutyIndex);
            }
            else if ("Festival" == task.DutyType.Text) // 축제
            {
                Logic.Static.Entity.User.Property.Duty.FestivalHistoryTree.Remove(dutyIndex);
            }
            else
            {
                // There is no Weekly case in this method, so weekly duties land here too and are
                // removed from SerialHistoryTree.
                Logic.Static.Entity.User.Property.Duty.SerialHistoryTree.Remove(dutyIndex);
            }


            // Raised with the index for every duty that resolved in the table, whatever the tree
            // held.
            GameDuty.RemoveHistory(dutyIndex);
        }
    }
}
