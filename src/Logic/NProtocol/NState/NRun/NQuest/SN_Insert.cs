/*
 * Adds an active quest task for the local player. It reads the quest number, task number and four
 * remaining counters. It finds the quest in the task table and the task inside that quest's
 * TaskTree, then initializes a Task with these and the player's character number. The task is
 * stored under the quest number and the insert event is raised.
 */
using TaskTable = Logic.NTable.NFlyweight.NQuest.Task;
using static Logic.NFeature.NProperty.Quest;

namespace Logic.NProtocol.NState.NRun.NQuest
{
    class SN_Insert : IPacket
    {
        #region Constructors
        public SN_Insert() { }

        public uint Code { get { return NCode.Game.Quest.SN_Insert; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            ushort questNo;
            ret = reader.Read(out questNo);

            byte taskNo;
            ret = reader.Read(out taskNo);

            // Exactly four counters follow the task number, so the array size must match the
            // packet layout.
            int[] remains = new int[4];
            ret = reader.Read(out remains[0]);
            ret = reader.Read(out remains[1]);
            ret = reader.Read(out remains[2]);
            ret = reader.Read(out remains[3]);
            Swift.Infra.Trace.Assert(depend_true == ret);

            TaskTable.BinaryFlyweight questTable = TaskTable.Static.Instance.BinaryParentContainer.SearchIndex(questNo);

            Swift.Infra.Trace.Assert(null != questTable);

            TaskTable.BinaryFlyweight taskTable = null;
            // The task number is looked up within the quest's own TaskTree, so the same task
            // number can mean different tasks in different quests.
            questTable.TaskTree.TryGetValue(taskNo, out taskTable);
            Swift.Infra.Trace.Assert(null != taskTable);

            ulong charNo = Logic.Static.Entity.User.Property.Player.CharNo;

            Task task = new Task();
            task.Initialize(questTable, taskTable, remains, charNo);

            // The task is stored before the event fires, so handlers can find it in TaskTree.
            Logic.Static.Entity.User.Property.Quest.TaskTree.Add(questNo, task);

            Logic.NEvent.Static.GameQuest.OnInsert(task);
        }
        #endregion
    }
}
