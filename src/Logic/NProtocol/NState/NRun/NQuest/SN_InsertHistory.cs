/*
 * Records a quest in the player's quest history. It reads the quest number and a time and looks
 * the quest up in the task table. It stores a History built from that entry and time under the
 * quest number, then raises the history event with the table entry.
 */
using System;

using TaskTable = Logic.NTable.NFlyweight.NQuest.Task;
using static Logic.NFeature.NProperty.Quest;

namespace Logic.NProtocol.NState.NRun.NQuest
{
    class SN_InsertHistory : IPacket
    {
        #region Constructors
        public SN_InsertHistory() { }

        public uint Code { get { return NCode.Game.Quest.SN_InsertHistory; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            ushort questNo;
            ret = reader.Read(out questNo);

            DateTime time;
            ret = reader.Read(out time);
            Swift.Infra.Trace.Assert(depend_true == ret);

            TaskTable.BinaryFlyweight questTable = TaskTable.Static.Instance.BinaryParentContainer.SearchIndex(questNo);

            Swift.Infra.Trace.Assert(null != questTable);

            // The history entry is added before the event, so handlers already see it in
            // HistoryTree.
            Logic.Static.Entity.User.Property.Quest.HistoryTree.Add(questNo, new History(questTable, time));
            Logic.NEvent.Static.GameQuest.OnInsertHistory(questTable);
        }
        #endregion
    }
}
