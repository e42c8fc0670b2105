/*
 * Runs the combined duty popup, which shows one page chosen by TaskType. That page is split into
 * major tabs, one for each strategy whose HideMenu is false. Open stores the page and the starting
 * event type in static fields, because the load callback receives only the control. LoadComplete
 * then builds the strategies and their tabs and selects a starting tab through ChangeTab, which
 * hides the old strategy and shows the new one. The strategies draw their pages through
 * UpdateDutyList, UpdateQuestDungeonDutyList and UpdateEventDuty, which all fill rows through
 * FillList and UpdateTask. UpdateRewardMark flags the tabs and the main interface menus that have
 * rewards waiting.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Popup = NGameObject.NControl.CombinedDutyPopup;
    using ListItem = NGameObject.NControl.NCombinedDuty.CombinedDutyListItem;
    using IStrategy = NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.IStrategy;
    using Task = Logic.NFeature.NProperty.Duty.Task;

    /// <summary>
    /// The combined duty popup (Field.CombinedDutyPopup). It opens on one page (duties, events or
    /// quest dungeon duties); each page has a row of major tabs, one per strategy that is not
    /// hidden, and the selected strategy draws the page.
    /// </summary>
    public static class CombinedDuty
    {
        /// <summary>
        /// Static state shared by Open, LoadComplete, ChangeTab and Close. It covers one popup at a
        /// time and lasts until Close clears the strategies.
        /// </summary>
        private static Popup.TaskType taskType = Popup.TaskType.None;
        private static Popup.EEventType startEventType = Popup.EEventType.None;
        private static List<IStrategy> strategies = new List<IStrategy>();
        private static IStrategy current = null;

        /// <summary>
        /// Every call builds new strategy instances, and an unknown type yields an empty list,
        /// which makes Open refuse.
        /// </summary>
        private static List<IStrategy> CreateStrategies(Popup.TaskType type)
        {
            switch (type)
            {
                case Popup.TaskType.Duty:
                    return new List<IStrategy> { new NCombinedDuty.NStrategy.NDuty.General(), new NCombinedDuty.NStrategy.NDuty.Online(), new NCombinedDuty.NStrategy.NDuty.DailyContent(), new NCombinedDuty.NStrategy.NDuty.WeeklyContent() };
                case Popup.TaskType.Event:
                    return new List<IStrategy> { new NCombinedDuty.NStrategy.NEvent.Event(), new NCombinedDuty.NStrategy.NEvent.Attendance(), new NCombinedDuty.NStrategy.NEvent.DailyEvent(), new NCombinedDuty.NStrategy.NEvent.Ring(), new NCombinedDuty.NStrategy.NEvent.Dice(), new NCombinedDuty.NStrategy.NEvent.EventDuty() };
                case Popup.TaskType.QuestDungeonDuty:
                    return new List<IStrategy> { new NCombinedDuty.NStrategy.NQuestDungeonDuty.Mission() };
            }
            return new List<IStrategy>();
        }

        /// <summary>
        /// Returns null when no field or popup exists, and every drawing method returns early on
        /// null.
        /// </summary>
        private static Popup GetControl()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.CombinedDutyPopup)
                return null;
            return field.CombinedDutyPopup.Control;
        }

        /// <summary>
        /// The duty menu opens at the level the menu table gives it; without a row it is open.
        /// </summary>
        public static bool IsMenuVisibleCombinedDuty()
        {
            // A menu with no table row is treated as always open.
            var flyweight = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.CombinedDuty.ToString());
            if (null == flyweight)
                return true;
            // With a menu level of 10, a level 9 player is refused and a level 10 player is
            // admitted.
            return Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value >= flyweight.Level.Value;
        }

        /// <summary>
        /// Opens the popup on the page; on the event page the tab of eventType is selected when it
        /// is shown. False when a popup is already open or the page has no tab to show.
        /// </summary>
        public static bool Open(Popup.TaskType type, Popup.EEventType eventType)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.CombinedDutyPopup)
                return false;
            // The strategies are built here only to check that one tab would show, and are then
            // discarded. LoadComplete builds its own list later.
            if (!CreateStrategies(type).Exists(strategy => !strategy.HideMenu()))
                return false;

            // Both values are kept for LoadComplete, which runs later and receives only the
            // control.
            taskType = type;
            startEventType = eventType;
            field.CombinedDutyPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CombinedDutyPopup>.Load(LoadComplete);
            return true;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.CombinedDutyPopup objectControl)
        {
            Popup control = objectControl.Control;
            control.Enable(true);
            control.CloseButton.Handler = new NHandler.NControl.NCombinedDuty.Close();
            control.Duty.gameObject.SetActive(Popup.TaskType.Duty == taskType);
            control.Event.gameObject.SetActive(Popup.TaskType.Event == taskType);
            control.QuestDungeonDuty.gameObject.SetActive(Popup.TaskType.QuestDungeonDuty == taskType);
            control.DutyGetAllButton.Handler = new NHandler.NControl.NCombinedDuty.RewardAll();
            control.QDDutyGetAllButton.Handler = new NHandler.NControl.NCombinedDuty.RewardAll();

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            // The list is rebuilt with only the visible strategies, so a tab's index is also its
            // strategy's index, and SelectTab(i) relies on that.
            strategies = CreateStrategies(taskType).FindAll(strategy => !strategy.HideMenu());
            current = null;
            control.CombinedDutyMajorTabList.RemoveAll();
            for (int i = 0; i < strategies.Count; ++i)
            {
                // Each strategy is initialized before its tab is made, and Close releases all of
                // them.
                strategies[i].Initialize();
                var tab = control.CombinedDutyMajorTabList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem;
                string title = language.GetMessage(strategies[i].TitleLanguageCode);
                tab.ActiveTabTitle.SetText(title);
                tab.NonActiveTabTitle.SetText(title);
                tab.Button.Handler = new NHandler.NControl.NCombinedDuty.SelectTab(i);
            }

            // The match is tried only on the event page. With visible tabs Event, Attendance and
            // Dice and a start type equal to Dice's EType, the result is 2. With no match or on
            // another page, FindIndex gives -1 and Max picks the first tab.
            int start = strategies.FindIndex(strategy => Popup.TaskType.Event == taskType && strategy.EType == (int)startEventType);
            ChangeTab(System.Math.Max(0, start));
            UpdateRewardMark();
        }

        /// <summary>
        /// Hides the selected tab's page and shows the page of the tab at index.
        /// </summary>
        public static void ChangeTab(int index)
        {
            Popup control = GetControl();
            // Out-of-range indexes and a closed popup are ignored, which leaves the current tab as
            // it was.
            if (null == control || index < 0 || index >= strategies.Count)
                return;

            // The old page is hidden before the new strategy becomes current, so only one page
            // shows at a time.
            if (null != current)
                current.Hide();
            current = strategies[index];

            for (int i = 0; i < control.CombinedDutyMajorTabList.ListItem.Count; ++i)
            {
                var tab = control.CombinedDutyMajorTabList.ListItem[i].Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem;
                tab.ActiveTabTitle.gameObject.SetActive(i == index);
                tab.NonActiveTabTitle.gameObject.SetActive(i != index);
            }
            current.Show();
        }

        public static void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.CombinedDutyPopup)
                return;

            // Strategies are hidden and released before the popup is unloaded, and the list is
            // emptied so UpdateRewardMark no longer walks them.
            if (null != current)
                current.Hide();
            foreach (IStrategy strategy in strategies)
                strategy.Release();
            strategies.Clear();
            current = null;

            // The control is taken before the unload so its reward table can still be cleared
            // afterwards.
            Popup control = field.CombinedDutyPopup.Control;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CombinedDutyPopup>.Unload(field.CombinedDutyPopup);
            if (null != control)
                control.dicReward.Clear();
            field.CombinedDutyPopup = null;
            // The popup is gone by now, so only the main interface's menu marks are updated.
            UpdateRewardMark();
        }

        /// <summary>
        /// The tasks of a duty tab: achievements are the serial tasks that are not quest dungeon
        /// ones; the content tabs have their own trees.
        /// </summary>
        private static IEnumerable<Task> DutyTasks(Popup.DutyType type)
        {
            Logic.NFeature.NProperty.Duty duty = Logic.Static.Entity.User.Property.Duty;
            switch (type)
            {
                case Popup.DutyType.GeneralDuty:
                    // Achievements exclude quest dungeon tasks, which the quest dungeon page shows
                    // instead.
                    return duty.SerialTaskTree.Values.Where(task => !string.Equals(task.DutyFlyweight.DutyKind.Value, "QuestDungeon"));
                case Popup.DutyType.DailyContent:
                    return duty.DailyContentTaskTree.Values;
                case Popup.DutyType.WeeklyConent:
                    return duty.WeeklyContentTaskTree.Values;
            }
            // Any other type falls back to the daily tree. The online tab never reaches this,
            // because UpdateDutyList returns before calling it.
            return duty.DailyTaskTree.Values;
        }

        /// <summary>
        /// Draws the duty tab of the type; the online tab shows the event duty missions.
        /// </summary>
        public static void UpdateDutyList(Popup.DutyType type)
        {
            Popup control = GetControl();
            if (null == control)
                return;

            control.Type = type;
            bool online = Popup.DutyType.OnlineDuty == type;
            control.DutyContentsFrame.SetActive(!online);
            control.DutyOnlineContentsFrame.SetActive(online);
            // The title is read from current, so this expects a selected tab, which ChangeTab sets
            // before calling Show.
            control.DutyTitleText.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(current.TitleLanguageCode));
            control.DutyTitleBGText.SetText(control.DutyTitleText.Label.text);

            // The online tab swaps frames and builds its rows with EventDuty.BuildList instead of
            // task rows.
            if (online)
            {
                control.DutyUIList.RemoveAll();
                EventDuty.BuildList(control.DutyUIList);
                control.DutyUIList.ResetPosition();
                return;
            }
            FillList(control, control.DutyUIList, DutyTasks(type), control.DutyGetAllButton);
        }

        /// <summary>
        /// Draws the quest dungeon duty page: the serial tasks that are not of "PlayGame".
        /// </summary>
        public static void UpdateQuestDungeonDutyList(Popup.DutyType type)
        {
            Popup control = GetControl();
            if (null == control)
                return;

            control.Type = type;
            // Tasks of kind "PlayGame" are left out. A task of any kind other than "PlayGame" and
            // "QuestDungeon" passes this filter and the achievements filter, so it shows on both
            // pages.
            IEnumerable<Task> tasks = Logic.Static.Entity.User.Property.Duty.SerialTaskTree.Values.Where(task => !string.Equals(task.DutyFlyweight.DutyKind.Value, "PlayGame"));
            FillList(control, control.QDDutyUIList, tasks, control.QDDutyGetAllButton);
            // The notice shows only when the filter left no rows.
            control.QDDutyNotifyObject.SetActive(0 == control.QDDutyUIList.ListItem.Count);
        }

        public static void UpdateEventDuty()
        {
            Popup control = GetControl();
            if (null == control)
                return;

            // UIList is pointed at the event list in the same way FillList points it at the duty
            // lists.
            control.UIList = control.EventUILIst;
            control.EventUILIst.gameObject.SetActive(true);
            control.EventUILIst.RemoveAll();
            EventDuty.BuildList(control.EventUILIst);
            control.EventUILIst.ResetPosition();
        }

        public static void CloseEventDuty()
        {
            Popup control = GetControl();
            if (null == control)
                return;

            control.EventUILIst.RemoveAll();
            control.EventUILIst.gameObject.SetActive(false);
        }

        /// <summary>
        /// One row per task, finished ones first, in the list the popup shows (UIList); the get-all
        /// button is lit while a row can be rewarded.
        /// </summary>
        private static void FillList(Popup control, UIBase.NComponent.CUIListNew list, IEnumerable<Task> tasks, UIBase.NComponent.CUIButton getAllButton)
        {
            // UIList and UITaskList are reset to this list's rows, so they always describe the
            // most recently filled list.
            control.UIList = list;
            list.RemoveAll();
            control.UITaskList.Clear();
            // OrderBy is stable, so finished tasks come first and each group keeps its table
            // order. For example, unfinished A followed by finished B and C becomes B, C, A.
            foreach (Task task in tasks.OrderBy(task => task.PassiveCount >= task.TaskFlyweight.Passive.Count.Value ? 0 : 1))
            {
                ListItem row = list.Add(new UIBase.NComponent.NList.ListItem(), false) as ListItem;
                row.task = task;
                UpdateTask(task, row);
                control.UITaskList.Add(row);
            }
            list.Sort();
            list.ResetPosition();
            // The scroll position and clip offset are recorded after the reset and kept on the
            // control.
            control.originScrollLocalPosition = list.ScrollView.transform.localPosition;
            control.originClipOffset = list.ScrollView.panel.clipOffset;
            // The get-all button unlocks while any row can still be claimed.
            getAllButton.SetState(control.UITaskList.Exists(row => ListItem.EState.Reward == row.State), true);
        }

        /// <summary>
        /// Draws one row: progress, state, texts and the reward (the last non-zero currency and
        /// the first item).
        /// </summary>
        private static void UpdateTask(Task task, ListItem row)
        {
            Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight = task.TaskFlyweight;
            int target = flyweight.Passive.Count.Value;
            // A target of 0 counts as finished whenever the progress is not negative, so the
            // division below is skipped.
            bool finish = task.PassiveCount >= target;

            row.progressFinish = finish;
            // The bracketed hex codes are label color tags, and [-] ends a color. A task at 3 of 5
            // shows "3 / 5" with the 3 colored and a bar at 0.6. A task at 7 of 5 shows "5 / 5"
            // with a full bar.
            row.progressText.text = finish
                ? string.Format("[FFA0A0]{0} / {1}", target, target)
                : string.Format("[FDF077]{0}[-] / {1}", task.PassiveCount, target);
            row.progress.value = finish ? 1.0f : ((float)task.PassiveCount / (float)target);
            row.State = finish ? ListItem.EState.Reward : ListItem.EState.Normal;
            row.frameCover.gameObject.SetActive(false);
            row.buttonRunImage.gameObject.SetActive(finish);
            row.buttonFinishImage.gameObject.SetActive(!finish);
            row.buttonCompleteImage.gameObject.SetActive(false);
            row.progressBarRunImage.gameObject.SetActive(!finish);
            row.progressBarFinishImage.gameObject.SetActive(finish);
            row.BtnReward.SetState(finish);
            // The row is set as the return key of both buttons, so their handlers receive the row
            // they belong to.
            row.BtnReward.Handler = new NHandler.NControl.NCombinedDuty.Reward();
            row.BtnReward.SetReturnKey(row);
            row.BtnNavigation.Handler = new NHandler.NControl.NCombinedDuty.Navigation();
            row.BtnNavigation.SetReturnKey(row);

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            row.sortIcon.SetSprite(flyweight.Passive.IconName.Value);
            row.sortTitle.SetText(language.GetMessage(flyweight.Title.Value));
            row.description.SetText("[777777]" + string.Format(language.GetMessage(flyweight.Description.Value), target));

            row.DutyIndex = (ushort)task.DutyFlyweight.Index.Value;
            row.RewardFlyweight = flyweight.Reward.Flyweight;
            // Rows without a reward entry stop here, and their reward widgets keep their current
            // state.
            if (null == row.RewardFlyweight)
                return;

            Logic.NTable.NSubFlyweight.Reward.Flyweight reward = row.RewardFlyweight.Reward;
            // The loop keeps the last non-zero amount and shows only the matching currency icon.
            // For example, experience 0, money 100, cash 0 and gold leaf 20 give X 20 with the
            // fourth icon. If every amount is 0, the count is 0 and the icons are left unchanged.
            int[] amounts = { reward.Experience.Value, reward.Money.Value, reward.Cash.Value, reward.GoldLeaf.Value };
            int count = 0;
            for (int i = 0; i < amounts.Length; ++i)
            {
                if (0 == amounts[i])
                    continue;
                count = amounts[i];
                for (int j = 0; j < row.listRewards.Count; ++j)
                    row.listRewards[j].SetActive(i == j);
            }
            row.RewardText.text = "[F37200]X " + count.ToString();

            // Only the first reward item is shown, and it replaces the currency icon.
            if (0 != reward.ItemElements.Count)
            {
                Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo first = reward.ItemElements.First();
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItem = first.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                row.RewardItemSet.SetActive(true);
                row.RewardItem.SetSprite(clientItem.IconName);
                row.RewardItemCount.SetText("[F37200]X " + first.Count.Value.ToString());
                row.RewardIcon.SetActive(false);
            }
        }

        /// <summary>
        /// A rewarded row is done: it shows as claimed and moves to the end of its list.
        /// </summary>
        public static void ChangeToLast(ListItem dutyItem)
        {
            Popup control = GetControl();
            if (null == control)
                return;

            // The row is marked as claimed, and its reward button is locked.
            dutyItem.State = ListItem.EState.Complete;
            dutyItem.buttonRunImage.gameObject.SetActive(false);
            dutyItem.buttonFinishImage.gameObject.SetActive(false);
            dutyItem.buttonCompleteImage.gameObject.SetActive(true);
            dutyItem.BtnReward.SetState(false);

            // The row is searched for in each list the popup owns. Only the first list that holds
            // it is changed, and a row found in none only has its state updated.
            foreach (UIBase.NComponent.CUIListNew list in new[] { control.DutyUIList, control.QDDutyUIList, control.EventUILIst })
            {
                int index = list.ListItem.FindIndex(item => item.Item == dutyItem);
                if (0 > index)
                    continue;
                list.ChangeToLast(index);
                // Moving the row to the end of UITaskList as well keeps that list in the same
                // order as the shown rows.
                control.UITaskList.Remove(dutyItem);
                control.UITaskList.Add(dutyItem);
                return;
            }
        }

        /// <summary>
        /// The rewards were played: the selected tab is drawn again from what the server holds.
        /// </summary>
        public static void UpdateList()
        {
            // Showing the current strategy again redraws its page from the data as it stands now.
            if (null != current && null != GetControl())
                current.Show();
            UpdateRewardMark();
        }

        /// <summary>
        /// Marks the tabs of the open popup that have a reward waiting, and the main interface's
        /// duty and event menus.
        /// </summary>
        public static void UpdateRewardMark()
        {
            Popup control = GetControl();
            if (null != control)
            {
                // Both counts bound the loop, so a tab list and a strategy list of different
                // lengths cannot overrun.
                for (int i = 0; i < strategies.Count && i < control.CombinedDutyMajorTabList.ListItem.Count; ++i)
                {
                    var tab = control.CombinedDutyMajorTabList.ListItem[i].Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem;
                    tab.RewardMark.SetActive(strategies[i].CheckReward());
                }
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
                return;
            NGameObject.NControl.NMainInterface.MenuContainer menu = field.MainInterface.Control.MenuContainer;
            // The main menus are marked even when the popup is closed, from strategies built anew
            // for the check.
            menu.SetNewNotify(NGameObject.NControl.NMainInterface.MenuContainer.MenuType.CombinedDuty, HasReward(Popup.TaskType.Duty));
            menu.SetNewNotify(NGameObject.NControl.NMainInterface.MenuContainer.MenuType.CombinedEventDuty, HasReward(Popup.TaskType.Event));
        }

        private static bool HasReward(Popup.TaskType type)
        {
            // Hidden tabs never count: a reward waiting only under a hidden strategy does not mark
            // the menu.
            return CreateStrategies(type).Exists(strategy => !strategy.HideMenu() && strategy.CheckReward());
        }
    }
}
