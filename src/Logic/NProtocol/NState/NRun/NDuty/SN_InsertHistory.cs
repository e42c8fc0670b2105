/*
 * Moves a finished duty into the user's history. It reads a short duty index, resolves the duty
 * flyweight, and adds it to the history tree that matches its DutyType text and DutyKind value. It
 * then raises GameDuty.InsertHistory. Festival and weekly content duties also leave their active
 * tree here, while daily and serial duties are not removed from theirs.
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
    internal class SN_InsertHistory : IPacket
    {
        public SN_InsertHistory()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_InsertHistory; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            bool __state = reader.Read(out short dutyIndex);
            Trace.Assert(__assert == __state);

            // History trees hold the static flyweight itself, whereas the active trees filled by
            // SN_Insert hold per-user Task properties.
            NTable.NFlyweight.NDuty.Task.Flyweight task = NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

            if (null == task)
            {
                NSystem.Static.Trace.Fail("SN_InsertHistory Wrong DutyIndex : " + dutyIndex);
                return;
            }


            // Uses the same exact-string dispatch as SN_Insert, so any text other than Daily,
            // Festival or Weekly counts as a serial duty.
            if ("Daily" == task.DutyType.Text)
            {
                //"일일
                if ("Contents" == task.DutyKind.Value)
                {
                    // Contens 이 경우는 Active-> Hstroy로 변경없다.
                    Logic.Static.Entity.User.Property.Duty.DailyContentHistoryTree.Add(dutyIndex, task);
                }
                else
                {
                    // The daily and serial branches add without checking for an existing entry,
                    // unlike the festival and weekly branches below.
                    Logic.Static.Entity.User.Property.Duty.DailyHistoryTree.Add(dutyIndex, task);
                }
            }
            else if ("Festival" == task.DutyType.Text) // 축제
            {
                // A festival duty leaves the active tree and enters history once; a repeated
                // report leaves the existing history entry in place.
                if (Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.ContainsKey(dutyIndex))
                {
                    Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.Remove(dutyIndex);
                }
                if (!Logic.Static.Entity.User.Property.Duty.FestivalHistoryTree.ContainsKey(dutyIndex))
                {
                    Logic.Static.Entity.User.Property.Duty.FestivalHistoryTree.Add(dutyIndex, task);
                }
            }
            else if ("Weekly" == task.DutyType.Text) // 주간
            {
                // Weekly duties of another kind touch neither tree, but the history event below is
                // still raised.
                if ("Contents" == task.DutyKind.Value)    // 컨텐츠
                {
                    if (Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.ContainsKey(dutyIndex))
                    {
                        Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.Remove(dutyIndex);
                    }
                    if (!Logic.Static.Entity.User.Property.Duty.WeeklyContentHistoryTree.ContainsKey(dutyIndex))
                    {
                        Logic.Static.Entity.User.Property.Duty.WeeklyContentHistoryTree.Add(dutyIndex, task);
                    }
                }
            }
            else // 주 임무.
            {
                Logic.Static.Entity.User.Property.Duty.SerialHistoryTree.Add(dutyIndex, task);
            }

            // Raised for every index that resolved in the table, with the flyweight as its
            // argument.
            GameDuty.InsertHistory(task);
        }
    }
}
