/*
 * Keeps the quest side panel in step with the player's quest state. Opening or expanding the panel
 * leads to RefreshList, which fills AlarmTree and SortedAlarmTree from the running and startable
 * quests and then builds one card per entry with BuildCard. UpdatePage then draws the focus and
 * recommend marks from the control's SelectQuest, RecommendCard and the navigation state.
 * StartNavigation and ReleaseNavigation set and clear SelectQuest. RegistSkip and UnregistSkip
 * edit AlarmSkipTree and rebuild the list, so skipped quests never get a card.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using System.Collections.Generic;
    using TaskFlyweight = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;

    /// <summary>
    /// Static controller for the quest side panel: one card per tracked (alarm) quest, the quest
    /// whose navigation runs is focused (QuestPanel.SelectQuest), and the player can take quests off
    /// the panel (Quest.AlarmSkipTree) or put them back.
    /// </summary>
    public static class QuestPanel
    {
        /// <summary>
        /// The root object is always shown here; the enable argument only decides whether the card
        /// list is expanded or collapsed behind the toggle.
        /// </summary>
        public static void Open(bool enable)
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.QuestPanel;

            e.gameObject.SetActive(true);
            e.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestPanel.Toggle();
            // SidePanelContainer.IsActivePanel and UpdateNewMark read this flag, so from here on
            // the container counts the quest panel as content and can carry its new mark.
            cs.MainInterface.Control.SidePanelContainer.EnableQuestPanel = true;

            // Open(false) collapses without rebuilding, while Open(true) goes through
            // Enable(false), which rebuilds the cards but leaves a pending new mark in place.
            if (false == enable)
                Disable();
            else
                Enable(false);
        }

        public static bool IsActive()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel.gameObject.activeSelf;
        }

        /// <summary>
        /// With the default direct = true, as from a player expanding the panel, the new mark is
        /// cleared. Every path through Enable ends in a full rebuild of the card list.
        /// </summary>
        public static void Enable(bool direct = true)
        {
            var e = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel;

            e.Panel.SetActive(true);
            e.ToggleButton.SetState(true, true);

            if (true == direct)
                e.NewMark.SetActive(false);

            RefreshList();
        }

        public static void Disable()
        {
            var e = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel;

            e.Panel.SetActive(false);
            // Collapsing only hides the card list: the cards, NewMark and SelectQuest stay as they
            // are until the next Enable rebuilds the cards.
            e.ToggleButton.SetState(false, true);
        }

        public static bool IsActivePanel()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel.Panel.activeSelf;
        }

        /// <summary>
        /// The mark is skipped while the player can see the cards.
        /// </summary>
        public static void MarkNew()
        {
            // The mark is skipped only when all three hold: the panel root is shown, its card list
            // is expanded, and the side container is shown with a panel in it. If any one is
            // false, NewMark is turned on.
            if (true == IsActive() && true == IsActivePanel() && SidePanelContainer.IsActivePanel())
                return;

            NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel.NewMark.SetActive(true);
        }

        /// <summary>
        /// Rebuilds the tracked quests (running and startable ones the player has not taken off,
        /// up to the alarm limit) and their cards.
        /// </summary>
        public static void RefreshList()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.Quest quest = field.Quest;

            // Both trees are rebuilt from nothing on each call, while AlarmSkipTree keeps its
            // entries across calls.
            quest.AlarmTree.Clear();
            quest.SortedAlarmTree.Clear();
            int limit = Logic.NConfig.Static.NLogic.Quest.AlarmLimit;
            // ProcessList is read first, so running quests take slots before startable ones. For
            // example, with AlarmLimit 5, four running quests and three startable ones, all four
            // running quests are tracked plus only the first startable quest.
            foreach (List<TaskFlyweight> list in new List<TaskFlyweight>[] { quest.ProcessList, quest.StartList })
            {
                foreach (TaskFlyweight task in list)
                {
                    // The break leaves only the inner loop; the outer loop then moves on to
                    // StartList, where the same check stops it at its first item.
                    if (limit <= quest.AlarmTree.Count)
                        break;
                    // A quest in both lists is tracked once, from ProcessList, because the
                    // AlarmTree check turns away the second copy.
                    if (quest.AlarmSkipTree.ContainsKey(task.QuestIndex) || quest.AlarmTree.ContainsKey(task.QuestIndex))
                        continue;
                    quest.AlarmTree.Add(task.QuestIndex, task);
                    quest.SortedAlarmTree.Add(task.QuestIndex, task);
                }
            }

            var e = field.MainInterface.Control.QuestPanel;
            e.CardList.RemoveAll();
            // The reset matters because a recommended quest that is no longer tracked must leave
            // no card marked.
            e.RecommendCard = null;
            foreach (KeyValuePair<ushort, TaskFlyweight> pair in quest.SortedAlarmTree)
            {
                UIBase.NObject.NList.UIListItem item = e.CardList.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NMainInterface.NQuestPanel.ListItem card = item.GetComponent<NGameObject.NControl.NMainInterface.NQuestPanel.ListItem>();
                BuildCard(card, pair.Value);
                // This is an object comparison. If the recommended task is not among the tracked
                // entries, RecommendCard stays null and no card shows the effect.
                if (pair.Value == quest.Recommend.Task)
                    e.RecommendCard = card;
            }
            e.CardList.Sort();
            e.CardList.ResetPosition();

            // The redraw runs after the rebuild so the fresh cards get their focus and recommend
            // marks.
            UpdatePage();
        }

        private static void BuildCard(NGameObject.NControl.NMainInterface.NQuestPanel.ListItem card, TaskFlyweight task)
        {
            var e = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel;
            card.Initialize();
            card.Task = task;
            card.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestPanel.Touch(task.Quest);

            // A RecommendLevel index of 30 gives "Lv.30". Its colour depends on whether the player
            // meets the root task's minimum level.
            card.Level.SetText(string.Format("Lv.{0}", task.RecommendLevel.Index.Value));
            card.Level.SetColor(IsStartable(task.Quest) ? e.StartableColor : e.NotStartableColor);

            // The title text is set only when the quest's paired data has this flyweight type.
            // Otherwise the title keeps whatever text Initialize left.
            ClientLogic.Table.NXml.Quest.Flyweight desc = task.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
            if (null != desc)
                card.Title.SetText(desc.Title);
            if (TaskFlyweight.ESort.Epic == task.Quest.Sort)
                card.Title.SetColor(e.EpicColor);
            else if (TaskFlyweight.ESort.Event == task.Quest.Sort)
                card.Title.SetColor(e.EventColor);
            else
                card.Title.SetColor(e.NormalColor);

            // A running quest lists its goals; one not taken yet says why it is shown.
            Logic.NFeature.NProperty.Quest.Task runTask;
            // A quest found in the user's TaskTree is running. Each of its goals is added to the
            // card and its text joins the status on its own line, so two goals "A" and "B" give
            // "A\nB". A running quest with no goals gets an empty status.
            if (Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(task.QuestIndex, out runTask))
            {
                System.Text.StringBuilder status = new System.Text.StringBuilder();
                foreach (Logic.NFeature.NProperty.Quest.Passive passive in runTask.PassiveTree.Values)
                {
                    card.PassiveList.Add(passive);
                    if (0 < status.Length)
                        status.Append('\n');
                    status.Append(Quest.BuildPassiveText(passive));
                }
                card.Status.SetText(status.ToString());
            }
            else
            {
                // A quest that is not taken yet shows the language-table message for its kind: the
                // recommend message when it has no event, the event message otherwise.
                string code = task.Event.Null ? "UIQuestAlarm_RecommendQuest" : "UIQuestAlarm_EventQuest";
                card.Status.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(code));
            }

            int height;
            // Relocation runs last so the card's layout follows the text set above.
            card.Relocation(out height);
        }

        /// <summary>
        /// Redraws the marks of the cards: the focused quest and the recommended one.
        /// </summary>
        public static void UpdatePage()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            var e = field.MainInterface.Control.QuestPanel;

            foreach (UIBase.NComponent.NList.ListItem listItem in e.CardList.ListItem)
            {
                NGameObject.NControl.NMainInterface.NQuestPanel.ListItem card = listItem.Item as NGameObject.NControl.NMainInterface.NQuestPanel.ListItem;
                // Rows that are not quest cards, or that carry no task, are passed over.
                if (null == card || null == card.Task)
                    continue;

                // Three things must hold for the focus mark: a selected quest, this card's quest
                // being that same object, and navigation still playing. Once navigation stops, the
                // next redraw clears the mark even though SelectQuest stays set.
                if (null != e.SelectQuest && card.Task.Quest == e.SelectQuest && field.QuestNavigation.IsPlaying)
                    card.Focus.Enable();
                else
                    card.Focus.Disable();
                card.RecommendEffect.SetActive(card == e.RecommendCard);
            }
        }

        /// <summary>
        /// A quest can be navigated once the player has its minimum level.
        /// </summary>
        public static bool IsStartable(TaskFlyweight quest)
        {
            int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // For example, with a MinLevel of 20 and the player at level 19, this returns false
            // and the card's level shows NotStartableColor.
            return quest.RootTask.Condition.MinLevel <= level;
        }

        /// <summary>
        /// Navigates the quest's current step: the running task, else its first task.
        /// </summary>
        public static void StartNavigation(TaskFlyweight quest)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            TaskFlyweight task = quest.RootTask;
            Logic.NFeature.NProperty.Quest.Task runTask;
            // The user's running step, when there is one, replaces the root task as the navigation
            // target.
            if (Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(quest.QuestIndex, out runTask))
                task = runTask.TaskFlyweight;

            field.QuestNavigation.Play(task);
            // This only stores SelectQuest; the card marks follow on the next UpdatePage.
            FocusNavigation(quest);
        }

        public static bool IsFocusNavigation()
        {
            return null != GetFocusQuest();
        }

        public static TaskFlyweight GetFocusQuest()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel.SelectQuest;
        }

        public static void FocusNavigation(TaskFlyweight quest)
        {
            NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestPanel.SelectQuest = quest;
        }

        public static void ReleaseNavigation()
        {
            // Clearing before the redraw means no card keeps its focus mark.
            FocusNavigation(null);
            UpdatePage();
        }

        /// <summary>
        /// Takes the quest off the panel; false when the skip list is full.
        /// </summary>
        public static bool RegistSkip(TaskFlyweight quest)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // A quest that is already skipped counts as success, with no rebuild.
            if (field.Quest.AlarmSkipTree.ContainsKey(quest.QuestIndex))
                return true;
            // For example, with AlarmSkipLimit 3 and three quests already skipped, a fourth is
            // refused.
            if (Logic.NConfig.Static.NLogic.Quest.AlarmSkipLimit <= field.Quest.AlarmSkipTree.Count)
                return false;

            field.Quest.AlarmSkipTree.Add(quest.QuestIndex, quest);
            // The rebuild drops the skipped quest's card and lets the next eligible quest take its
            // slot.
            RefreshList();
            return true;
        }

        /// <summary>
        /// Puts the quest back on the panel; false when every alarm slot is taken.
        /// </summary>
        public static bool UnregistSkip(TaskFlyweight quest)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // A quest that is not skipped counts as success, with no change made.
            if (false == field.Quest.AlarmSkipTree.ContainsKey(quest.QuestIndex))
                return true;
            // The count of the last rebuilt AlarmTree decides: when it already holds AlarmLimit
            // entries, the quest stays skipped and the call returns false.
            if (Logic.NConfig.Static.NLogic.Quest.AlarmLimit <= field.Quest.AlarmTree.Count)
                return false;

            field.Quest.AlarmSkipTree.Remove(quest.QuestIndex);
            RefreshList();
            return true;
        }
    }
}
