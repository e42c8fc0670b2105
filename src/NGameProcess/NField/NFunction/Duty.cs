namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Task = Logic.NFeature.NProperty.Duty.Task;
    using DutyListItem = NGameObject.NControl.NDuty.DutyListItem;
    using HudDuty = NGameObject.NObject.NField.NotifyHudManager.Duty;

    /// <summary>
    /// The duty window (Field.Duty) on its daily and serial tabs, and the duty notices of the
    /// notify HUD. The serial tab opens from its menu handler (NMainInterfaceMenuSet.DutySerial).
    /// </summary>
    public static class Duty
    {
        // Seconds a duty notice stays on the HUD.
        private const int NotifyTimeLength = 3;

        // The daily duties whose goal lies in the world the player stands in.
        private static List<Task> worldDailyTasks = new List<Task>();

        public static bool OpenDaily()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // A duty window already open, daily or serial, blocks a second load.
            if (null != field.Duty)
                return false;

            field.Duty = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Duty>.Load(LoadCompleteDaily);
            return true;
        }

        private static void LoadCompleteDaily(NGameObject.NObject.NField.NControl.Duty objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.Duty);

            NGameObject.NControl.Duty control = objectControl.Control;
            control.Enable(true);
            control.Type = NGameObject.NControl.Duty.EType.Daily;
            control.BtnClose.Handler = new NHandler.NControl.NDuty.Close();
            control.BtnRewardAll.Handler = new NHandler.NControl.NDuty.RewardAll();

            control.DailyTask.gameObject.SetActive(true);
            control.SerialTask.gameObject.SetActive(false);
            control.EventDailyTask.gameObject.SetActive(false);
            control.EventSerialTask.gameObject.SetActive(false);

            NewTaskAllocate(false);
        }

        /// <summary>
        /// The window goes; rewards still waiting for an answer are forgotten.
        /// </summary>
        public static void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.Duty)
                return;

            NGameObject.NControl.Duty control = field.Duty.Control;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Duty>.Unload(field.Duty);
            if (null != control)
                control.dicReward.Clear();
            field.Duty = null;
        }

        /// <summary>
        /// Rebuilds the rows of the open tab, one per task in the order of its task tree, so the
        /// reward handlers can pair tree entries and rows by position. keepPosition leaves the
        /// scroll where it is.
        /// </summary>
        public static void NewTaskAllocate(bool keepPosition)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.Duty || null == field.Duty.Control)
                return;

            NGameObject.NControl.Duty control = field.Duty.Control;
            Logic.NFeature.NProperty.Duty duty = Logic.Static.Entity.User.Property.Duty;
            bool daily = NGameObject.NControl.Duty.EType.Daily == control.Type;
            UIBase.NComponent.CUIListNew list = daily ? control.DailyTask.UIList : control.SerialTask.UIList;
            List<DutyListItem> rows = daily ? control.DailyTask.UITaskList : control.SerialTask.UITaskList;
            Dictionary<int, Task> tree = daily ? duty.DailyTaskTree : duty.SerialTaskTree;

            list.RemoveAll();
            rows.Clear();
            foreach (Task task in tree.Values)
            {
                DutyListItem row = list.Add(new UIBase.NComponent.NList.ListItem(), false) as DutyListItem;
                row.Type = daily ? DutyListItem.EType.Daily : DutyListItem.EType.Serial;
                UpdateTask(task, row);
                rows.Add(row);
            }
            list.Sort();
            if (false == keepPosition)
            {
                list.ResetPosition();
                control.originScrollLocalPosition = list.ScrollView.transform.localPosition;
                control.originClipOffset = list.ScrollView.panel.clipOffset;
            }
            UpdateRewardAll(control, rows);
        }

        /// <summary>
        /// Draws one row: progress, state, texts and the first reward.
        /// </summary>
        private static void UpdateTask(Task task, DutyListItem dutyItem)
        {
            Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight = task.TaskFlyweight;
            int target = flyweight.Passive.Count.Value;
            bool finish = task.PassiveCount >= target;

            dutyItem.progressFinish = finish;
            dutyItem.progressText.text = finish
                ? string.Format("[FFA0A0]{0} / {1}", target, target)
                : string.Format("[FDF077]{0}[-] / {1}", task.PassiveCount, target);
            dutyItem.progress.value = finish ? 1.0f : ((float)task.PassiveCount / (float)target);
            dutyItem.State = finish ? DutyListItem.EState.Reward : DutyListItem.EState.Normal;
            dutyItem.frameCover.gameObject.SetActive(false);
            dutyItem.buttonRunImage.gameObject.SetActive(finish);
            dutyItem.buttonFinishImage.gameObject.SetActive(!finish);
            dutyItem.buttonCompleteImage.gameObject.SetActive(false);
            dutyItem.progressBarRunImage.gameObject.SetActive(!finish);
            dutyItem.progressBarFinishImage.gameObject.SetActive(finish);
            dutyItem.BtnReward.SetState(finish);
            dutyItem.BtnReward.Handler = new NHandler.NControl.NDuty.Reward();
            dutyItem.BtnReward.SetReturnKey(dutyItem);

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            dutyItem.sortIcon.SetSprite(flyweight.Passive.IconName.Value);
            dutyItem.sortTitle.SetText(language.GetMessage(flyweight.Title.Value));
            dutyItem.description.SetText("[777777]" + string.Format(language.GetMessage(flyweight.Description.Value), target));

            dutyItem.DutyIndex = (ushort)task.DutyFlyweight.Index.Value;
            dutyItem.RewardFlyweight = flyweight.Reward.Flyweight;
            if (null == dutyItem.RewardFlyweight)
                return;

            // The last non-zero currency of experience, money, cash and gold leaf is shown.
            Logic.NTable.NSubFlyweight.Reward.Flyweight reward = dutyItem.RewardFlyweight.Reward;
            int[] amounts = { reward.Experience.Value, reward.Money.Value, reward.Cash.Value, reward.GoldLeaf.Value };
            int count = 0;
            for (int i = 0; i < amounts.Length; ++i)
            {
                if (0 == amounts[i])
                    continue;
                count = amounts[i];
                for (int j = 0; j < dutyItem.listRewards.Count; ++j)
                    dutyItem.listRewards[j].SetActive(i == j);
            }
            dutyItem.RewardText.text = "[F37200]X " + count.ToString();

            // Of the item rewards only the first is shown.
            if (0 != reward.ItemElements.Count)
            {
                Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo first = reward.ItemElements.First();
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItem = first.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                dutyItem.RewardItem.transform.parent.gameObject.SetActive(true);
                dutyItem.RewardItem.SetSprite(clientItem.IconName);
                dutyItem.RewardItemCount.SetText("[F37200]X " + first.Count.Value.ToString());
                dutyItem.RewardIcon.SetActive(false);
            }
        }

        // Claim-all is offered while any row can be rewarded.
        private static void UpdateRewardAll(NGameObject.NControl.Duty control, List<DutyListItem> rows)
        {
            bool canReward = rows.Exists(row => DutyListItem.EState.Reward == row.State);
            control.BtnRewardAll.Active.SetActive(canReward);
            control.BtnRewardAll.Basic.SetActive(!canReward);
        }

        /// <summary>
        /// A rewarded row is done: it moves to the end of its list.
        /// </summary>
        public static void ChangeToLast(DutyListItem dutyItem)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Duty control = field.Duty.Control;
            bool daily = DutyListItem.EType.Daily == dutyItem.Type;
            UIBase.NComponent.CUIListNew list = daily ? control.DailyTask.UIList : control.SerialTask.UIList;
            List<DutyListItem> rows = daily ? control.DailyTask.UITaskList : control.SerialTask.UITaskList;

            dutyItem.State = DutyListItem.EState.Complete;
            dutyItem.buttonRunImage.gameObject.SetActive(false);
            dutyItem.buttonFinishImage.gameObject.SetActive(false);
            dutyItem.buttonCompleteImage.gameObject.SetActive(true);
            dutyItem.BtnReward.SetState(false);

            int index = list.ListItem.FindIndex(item => item.Item == dutyItem);
            if (0 > index)
                return;
            list.ChangeToLast(index);
            rows.Remove(dutyItem);
            rows.Add(dutyItem);
            UpdateRewardAll(control, rows);
        }

        /// <summary>
        /// The rewards were played: the rows follow the duties the server now holds.
        /// </summary>
        public static void UpdateList()
        {
            NewTaskAllocate(true);
        }

        /// <summary>
        /// Every serial duty whose goal is reached is announced on the HUD.
        /// </summary>
        public static void InsertAllSerialDutyAtNotifyHud()
        {
            InsertAtNotifyHud(Logic.Static.Entity.User.Property.Duty.SerialTaskTree.Values, HudDuty.EType.Complete);
        }

        public static void InsertAllDailyDutyAtNotifyHud()
        {
            InsertAtNotifyHud(Logic.Static.Entity.User.Property.Duty.DailyTaskTree.Values, HudDuty.EType.Complete);
        }

        /// <summary>
        /// Keeps the daily duties whose goal lies in the given world.
        /// </summary>
        public static void CaptureDailyDuty(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world)
        {
            worldDailyTasks.Clear();
            if (null == world)
                return;

            foreach (Task task in Logic.Static.Entity.User.Property.Duty.DailyTaskTree.Values)
            {
                if (world == task.TaskFlyweight.Passive.WorldFlyweight)
                    worldDailyTasks.Add(task);
            }
        }

        /// <summary>
        /// Announces the unfinished daily duties of the world just entered.
        /// </summary>
        public static void NotifyDailyDutyWorld()
        {
            InsertAtNotifyHud(worldDailyTasks, HudDuty.EType.Start);
        }

        // Start notices go for unfinished duties, complete notices for finished ones.
        private static void InsertAtNotifyHud(IEnumerable<Task> tasks, HudDuty.EType type)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
                return;

            ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight messageType = ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Notify");
            foreach (Task task in tasks)
            {
                Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight = task.TaskFlyweight;
                bool finish = task.PassiveCount >= flyweight.Passive.Count.Value;
                if (finish != (HudDuty.EType.Complete == type))
                    continue;

                string effect = HudDuty.EType.Complete == type ? flyweight.Passive.CompleteEffect.Value : flyweight.Passive.StartEffect.Value;
                string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Title.Value);
                field.NotifyHudManager.Insert(new HudDuty(title, NotifyTimeLength, effect, type.ToString(), title, messageType));
            }
        }
    }
}
