using Quest = NGameProcess.NField.NFunction.Quest;
using QuestAlarm = NGameProcess.NField.NFunction.QuestAlarm;
using QuestMenu = NGameProcess.NField.NFunction.QuestMenu;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Quest replies. The reply has already changed the task or history tree of the user; the
    /// quest lists, marks, panel and navigation are rebuilt lazily from it (Quest.SetRefreshFlags),
    /// and a quest menu that is open is redrawn at once.
    /// </summary>
    class GameQuest : Logic.NEvent.IGameQuest
    {
        public GameQuest()
        { }

        public void OnInsert(Logic.NFeature.NProperty.Quest.Task task)
        {
            Refresh();
        }

        public void OnRemove(int questIndex)
        {
            Refresh();
        }

        public void OnInsertHistory(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight)
        {
            Refresh();
        }

        public void OnRemoveHistory(int questIndex)
        {
            Refresh();
        }

        /// <summary>
        /// The passive count has been replaced by the server's; the alarm line of the quest shown
        /// is updated in place, the rest through the refresh flags.
        /// </summary>
        public void OnUpdate(Logic.NFeature.NProperty.Quest.Task task, Logic.NFeature.NProperty.Quest.Passive passive)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.MainInterface && null != field.MainInterface.Control)
                QuestAlarm.RefreshPassiveCount(task.TaskFlyweight, passive);

            Refresh();
        }

        public void OnReward(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight)
        {
            NGameProcess.NField.NFunction.QuestRewardPopup.Open(taskFlyweight);
            Refresh();
        }

        /// <summary>
        /// The give-up request of the quest menu was accepted: its confirm popup is put away. The
        /// task itself leaves the tree with SN_Remove.
        /// </summary>
        public void OnGiveup(ushort questIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.QuestMenu && null != field.QuestMenu.Control)
            {
                field.QuestMenu.Control.QuestGiveupPopup.QuestFlyweight = null;
                field.QuestMenu.Control.QuestGiveupPopup.gameObject.SetActive(false);
            }
            Refresh();
        }

        public void OnForceGiveup(ushort questIndex)
        {
            OnGiveup(questIndex);
        }

        /// <summary>
        /// A failed quest request: Base.OnAck has already shown the server's error, so only the
        /// quest marks are drawn again from the unchanged state.
        /// </summary>
        public void OnFail()
        {
            Refresh();
        }

        private static void Refresh()
        {
            Quest.SetRefreshFlags();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field && null != field.QuestMenu && null != field.QuestMenu.Control)
                QuestMenu.RefreshList();
        }
    }
}
