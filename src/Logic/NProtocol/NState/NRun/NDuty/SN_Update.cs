/*
 * Applies a progress update for one duty. It reads a duty index, the current sub-index and a
 * count, resolves the duty flyweight, and finds or creates the user's Task property in the tree
 * chosen by DutyType text and DutyKind value. If the step changed, the property is switched to the
 * new step; then it decides whether this update reaches the step's Passive.Count target, stores
 * the count and raises GameDuty.OnUpdate. The festival task list is refreshed after every update
 * that is not dropped.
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
    internal class SN_Update : IPacket
    {
        public SN_Update()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_Update; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            // The three reads (short duty index, int sub-index, int count) must stay in this
            // order.
            bool __state = reader.Read(out short dutyIndex);

            __state = reader.Read(out int subIndex);

            __state = reader.Read(out int count);
            Trace.Assert(__assert == __state);

            // globalTask is the whole duty from the static table; its TaskTree maps each sub-index
            // to the step flyweight used below.
            NTable.NFlyweight.NDuty.Task.Flyweight globalTask = NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

            if (null == globalTask)
            {
                NSystem.Static.Trace.Fail("SN_Update Wrong DutyIndex : " + dutyIndex);
                return;
            }

            // questComplete is set only on an existing property. The update that first creates a
            // property never reports completion, even if its count already meets the target.
            bool questComplete = false;
            // dutyTask stays null for weekly duties whose kind is not Contents, and OnUpdate then
            // receives that null.
            Task dutyTask = null;
            if ("Daily" == globalTask.DutyType.Text)
            {
                //"일일
                if ("Contents" == globalTask.DutyKind.Value) // Contents
                {
                    // On the first sighting of this daily content duty, the step is resolved, and
                    // the new property is stored before its count is written.
                    if (!Logic.Static.Entity.User.Property.Duty.DailyContentTaskTree.TryGetValue(dutyIndex, out dutyTask))
                    {
                        NTable.NFlyweight.NDuty.Task.Flyweight task;
                        if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                        {
                            NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                             + dutyIndex + " SubIndex : " + subIndex);
                            return;
                        }

                        dutyTask = new Task();

                        dutyTask.Initialize(globalTask, task);

                        Logic.Static.Entity.User.Property.Duty.DailyContentTaskTree.Add(dutyIndex, dutyTask);
                    }
                    else
                    {
                        // The server moved the duty to another step, so the property is re-pointed
                        // with Change and completion is judged against the new step's target.
                        if (subIndex != dutyTask.TaskFlyweight.SubIndex.Value)
                        {
                            NTable.NFlyweight.NDuty.Task.Flyweight task;
                            // An unknown new step is traced and the update dropped before Change,
                            // so the property keeps its old step and count.
                            if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                            {
                                NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                                 + dutyIndex + " SubIndex : " + subIndex);
                                return;
                            }

                            dutyTask.Change(task);

                            // After Change, TaskFlyweight refers to the new step. With a new
                            // target of 5, a count of 5 completes and a count of 4 does not.
                            if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                            {
                                questComplete = true;
                            }
                        }
                        else if (dutyTask.PassiveCount < dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            // On the same step, completion is reported only on the crossing. With
                            // target 10, a stored count of 9 and a new count of 10 reports
                            // completion; a stored 10 and a new 12 reports nothing again.
                            if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                            {
                                questComplete = true;
                            }
                        }
                    }

                    // Checks that the property now points at the reported sub-index before its
                    // count is overwritten.
                    Trace.Assert(subIndex == dutyTask.TaskFlyweight.SubIndex.Value);

                    // PassiveCount is written last, so the comparisons above see the previous
                    // stored value.
                    dutyTask.PassiveCount = count;
                }
                else
                {
                    // Non-content daily duties are found and added through SearchDailyTask and
                    // AddDailyTask. Otherwise the steps match the content branch above.
                    if (!Logic.Static.Entity.User.Property.Duty.SearchDailyTask(dutyIndex, out dutyTask))
                    {
                        NTable.NFlyweight.NDuty.Task.Flyweight task;
                        if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                        {
                            NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                             + dutyIndex + " SubIndex : " + subIndex);
                            return;
                        }

                        dutyTask = new Task();

                        dutyTask.Initialize(globalTask, task);

                        Logic.Static.Entity.User.Property.Duty.AddDailyTask(dutyIndex, dutyTask);
                    }
                    else
                    {
                        // Same step-change handling as above, applied to the daily task found by
                        // SearchDailyTask.
                        if (subIndex != dutyTask.TaskFlyweight.SubIndex.Value)
                        {
                            NTable.NFlyweight.NDuty.Task.Flyweight task;
                            if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                            {
                                NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                                 + dutyIndex + " SubIndex : " + subIndex);
                                return;
                            }

                            dutyTask.Change(task);

                            if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                            {
                                questComplete = true;
                            }
                        }
                        else if (dutyTask.PassiveCount < dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                            {
                                questComplete = true;
                            }
                        }
                    }

                    Trace.Assert(subIndex == dutyTask.TaskFlyweight.SubIndex.Value);

                    dutyTask.PassiveCount = count;
                }
            }
            else if ("Festival" == globalTask.DutyType.Text) // 축제
            {
                // Festival duties use one tree whatever their kind, with the same find, create,
                // change and count steps.
                if (!Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.TryGetValue(dutyIndex, out dutyTask))
                {
                    NTable.NFlyweight.NDuty.Task.Flyweight task;
                    if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                    {
                        NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                         + dutyIndex + " SubIndex : " + subIndex);
                        return;
                    }

                    dutyTask = new Task();

                    dutyTask.Initialize(globalTask, task);

                    Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.Add(dutyIndex, dutyTask);
                }
                else
                {
                    if (subIndex != dutyTask.TaskFlyweight.SubIndex.Value)
                    {
                        NTable.NFlyweight.NDuty.Task.Flyweight task;
                        if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                        {
                            NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                             + dutyIndex + " SubIndex : " + subIndex);
                            return;
                        }

                        dutyTask.Change(task);

                        if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            questComplete = true;
                        }
                    }
                    else if (dutyTask.PassiveCount < dutyTask.TaskFlyweight.Passive.Count.Value)
                    {
                        if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            questComplete = true;
                        }
                    }
                }
                Trace.Assert(subIndex == dutyTask.TaskFlyweight.SubIndex.Value);

                dutyTask.PassiveCount = count;
            }
            else if ("Weekly" == globalTask.DutyType.Text) // 주간
            {
                // Only Contents weekly duties are tracked; other weekly kinds skip every state
                // change and leave dutyTask null.
                if ("Contents" == globalTask.DutyKind.Value) // Contents
                {
                    if (!Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.TryGetValue(dutyIndex, out dutyTask))
                    {
                        NTable.NFlyweight.NDuty.Task.Flyweight task;
                        if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                        {
                            NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                             + dutyIndex + " SubIndex : " + subIndex);
                            return;
                        }

                        dutyTask = new Task();

                        dutyTask.Initialize(globalTask, task);

                        Logic.Static.Entity.User.Property.Duty.WeeklyContentTaskTree.Add(dutyIndex, dutyTask);
                    }
                    else
                    {
                        if (subIndex != dutyTask.TaskFlyweight.SubIndex.Value)
                        {
                            NTable.NFlyweight.NDuty.Task.Flyweight task;
                            if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                            {
                                NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                                 + dutyIndex + " SubIndex : " + subIndex);
                                return;
                            }

                            dutyTask.Change(task);

                            if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                            {
                                questComplete = true;
                            }
                        }
                        else if (dutyTask.PassiveCount < dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                            {
                                questComplete = true;
                            }
                        }
                    }

                    Trace.Assert(subIndex == dutyTask.TaskFlyweight.SubIndex.Value);

                    dutyTask.PassiveCount = count;
                }
            }
            else // 주 임무.
            {
                // Any other DutyType text is treated as a serial duty kept in SerialTaskTree.
                if (!Logic.Static.Entity.User.Property.Duty.SerialTaskTree.TryGetValue(dutyIndex, out dutyTask))
                {
                    NTable.NFlyweight.NDuty.Task.Flyweight task;
                    if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                    {
                        NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                         + dutyIndex + " SubIndex : " + subIndex);
                        return;
                    }

                    dutyTask = new Task();

                    dutyTask.Initialize(globalTask, task);

                    Logic.Static.Entity.User.Property.Duty.SerialTaskTree.Add(dutyIndex, dutyTask);
                }
                else
                {
                    if (subIndex != dutyTask.TaskFlyweight.SubIndex.Value)
                    {
                        NTable.NFlyweight.NDuty.Task.Flyweight task;
                        if (!globalTask.TaskTree.TryGetValue(subIndex, out task))
                        {
                            NSystem.Static.Trace.Fail("SN_Update Wrong Duty SubIndex DutyIndex : "
                                             + dutyIndex + " SubIndex : " + subIndex);
                            return;
                        }

                        dutyTask.Change(task);

                        if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            questComplete = true;
                        }
                    }
                    else if (dutyTask.PassiveCount < dutyTask.TaskFlyweight.Passive.Count.Value)
                    {
                        if (count >= dutyTask.TaskFlyweight.Passive.Count.Value)
                        {
                            questComplete = true;
                        }
                    }
                }

                Trace.Assert(subIndex == dutyTask.TaskFlyweight.SubIndex.Value);

                dutyTask.PassiveCount = count;
            }

            // For a weekly duty of another kind, this receives null and false.
            GameDuty.OnUpdate(dutyTask, questComplete);
            // Runs after each update that is not dropped, not only festival ones. The early
            // returns above skip both this call and OnUpdate.
            NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Festival.UpdateTaskList();
        }
    }
}
