/*
 * Shows the launching event's reward popup and keeps each row in step with its event duty task.
 * Open reserves the field slot, and the loader then calls LoadComplete, which wires the handlers
 * and builds one row per type 7 task. Each row's state is derived in one place, SetState.
 * UpdateExpire, OnEventReward and LoginSuccess all reach the live control through GetControl, so
 * they do nothing while the popup is closed. The notify popup and the ID popup have their own slot
 * and flag, and Close tears down the notify popup together with the main one.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Task = Logic.NFeature.NProperty.EventDuty.Task;
    using RewardItem = NGameObject.NControl.NLaunchingEventReward.LaunchingEventRewardItem;

    /// <summary>
    /// The launching event's attendance reward popup (Field.LaunchingEventReward): one row per
    /// event duty task of type 7, the launching event's own tasks, which the duty lists leave out.
    /// A row is claimed once its count reaches the target, until its end time.
    /// </summary>
    public static class LaunchingEventReward
    {
        /// <summary>
        /// Only tasks whose flyweight Type equals this value get a row.
        /// </summary>
        private const int TaskType = 7;

        public static void Open()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // A non-null slot means the popup is already loaded or loading, so a second Open does
            // nothing.
            if (null != field.LaunchingEventReward)
                return;

            // The slot takes the loader's return value at once, which is what makes the guard
            // above hold before LoadComplete runs.
            field.LaunchingEventReward = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LaunchingEventReward>.Load(LoadComplete);
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.LaunchingEventReward objectControl)
        {
            NGameObject.NControl.LaunchingEventReward control = objectControl.Control;
            control.Enable(true);
            control.CloseButton.Handler = new NHandler.NControl.NLaunchingEventReward.Close();
            control.ButtonAssociation.Handler = new NHandler.NControl.NLaunchingEventReward.Association();
            control.ButtonShowID.Handler = new NHandler.NControl.NLaunchingEventReward.ShowID();
            control.ButtonInfo.Handler = new NHandler.NControl.NLaunchingEventReward.Info();
            // The foreign ID panel stays hidden until OpenIDPopup shows it.
            control.ForeinID.gameObject.SetActive(false);

            // The list is cleared before it is filled, so rebuilding never doubles the rows.
            control.RewardList.RemoveAll();
            // Tasks without a flyweight are skipped, since SetState and the sort both read it. The
            // rest are taken in ascending Sort order.
            foreach (Task task in Logic.Static.Entity.Account.EventDuty.TaskTree.Values.Where(task => null != task.Flyweight && TaskType == task.Flyweight.Type).OrderBy(task => task.Flyweight.Sort))
            {
                RewardItem item = control.RewardList.Add(new UIBase.NComponent.NList.ListItem(), false) as RewardItem;
                item.Task = task;
                item.ReceiveButton.Handler = new NHandler.NControl.NLaunchingEventReward.Reward();
                // The row itself is the button's return key, and SendReward reads it back from the
                // shared Temp.Key.
                item.ReceiveButton.SetReturnKey(item);
                SetState(item);
            }
            control.RewardList.Sort();
            // This sets the association and show-ID buttons once the popup exists. Before that,
            // GetControl returns null.
            LoginSuccess();
        }

        /// <summary>
        /// Received, expired (past the end time), complete (target reached) or still going.
        /// </summary>
        private static void SetState(RewardItem item)
        {
            // Server time converted to local time is compared with the flyweight's EndTime.
            System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // The order of checks matters. Received wins even after the end time, and Expired
            // beats MissionComplete. For example, Count 5 with TargetCount 5 but now past EndTime
            // gives Expired, so the row can no longer be claimed.
            if (item.Task.Received)
                item.state = RewardItem.State.Received;
            else if (now > item.Task.Flyweight.EndTime)
                item.state = RewardItem.State.Expired;
            else if (item.Task.Count >= item.Task.Flyweight.TargetCount)
                item.state = RewardItem.State.MissionComplete;
            else
                item.state = RewardItem.State.Normal;

            // The stamp shows only on a received row.
            item.Stamp.gameObject.SetActive(RewardItem.State.Received == item.state);
            // The claim button is enabled only for MissionComplete, which is the same state
            // SendReward requires.
            item.ReceiveButton.SetState(RewardItem.State.MissionComplete == item.state);
        }

        public static void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.LaunchingEventReward)
                return;

            // The notify popup is unloaded first, so it never outlives the reward popup.
            CloseNotifyPopup();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LaunchingEventReward>.Unload(field.LaunchingEventReward);
            // Nulling the slot lets a later Open load the popup again.
            field.LaunchingEventReward = null;
        }

        /// <summary>
        /// Rows whose end time passed while the popup is open turn expired.
        /// </summary>
        public static void UpdateExpire()
        {
            NGameObject.NControl.LaunchingEventReward control = GetControl();
            if (null == control)
                return;

            System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            foreach (UIBase.NComponent.NList.ListItem listItem in control.RewardList.ListItem)
            {
                RewardItem item = listItem.Item as RewardItem;
                // Received and Expired are final states, so only rows that could still expire are
                // checked again.
                if (RewardItem.State.Normal != item.state && RewardItem.State.MissionComplete != item.state)
                    continue;
                if (now > item.Task.Flyweight.EndTime)
                    SetState(item);
            }
        }

        /// <summary>
        /// Asks the reward of the row whose button was pressed; only a complete row is asked.
        /// </summary>
        public static void SendReward()
        {
            RewardItem item = UIBase.NComponent.Static.Instance.Temp.Key as RewardItem;
            // A missing key or a row that is not complete sends nothing, so a stale or disabled
            // button cannot claim.
            if (null == item || RewardItem.State.MissionComplete != item.state)
                return;

            // The claim is identified by the task's Index, and the reply comes back through
            // OnEventReward.
            Logic.NPerform.NGame.NDuty.QA_EventReward.Send(item.Task.Index);
        }

        /// <summary>
        /// The server's answer to a claim: the task's row shows it received.
        /// </summary>
        public static void OnEventReward(Task task)
        {
            NGameObject.NControl.LaunchingEventReward control = GetControl();
            if (null == control)
                return;

            foreach (UIBase.NComponent.NList.ListItem listItem in control.RewardList.ListItem)
            {
                RewardItem item = listItem.Item as RewardItem;
                // Only the Index of the passed task is used. SetState then re-derives the state
                // from the row's own Task object.
                if (item.Task.Index == task.Index)
                    SetState(item);
            }
        }

        /// <summary>
        /// With the account associated the association button gives way to the one showing the ID.
        /// </summary>
        public static void LoginSuccess()
        {
            NGameObject.NControl.LaunchingEventReward control = GetControl();
            if (null == control)
                return;

            bool associated = null != Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);
            // Exactly one of the two buttons is enabled: association when no MapleOnline stock
            // exists, show-ID when it does.
            control.ButtonAssociation.SetState(!associated);
            control.ButtonShowID.SetState(associated);
        }

        public static void OpenIDPopup()
        {
            NGameObject.NControl.LaunchingEventReward control = GetControl();
            Logic.NFeature.NProperty.Association.Stock stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);
            // Both the open popup and a MapleOnline association stock are needed to show an ID.
            if (null == control || null == stock)
                return;

            control.ForeinID.SetText(stock.ForeignID);
            control.ForeinID.gameObject.SetActive(true);
        }

        public static void CloseIDPopup()
        {
            NGameObject.NControl.LaunchingEventReward control = GetControl();
            if (null != control)
                control.ForeinID.gameObject.SetActive(false);
        }

        public static void OpenNotifyPopup()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The notify popup has its own slot, guarded the same way as the reward popup.
            if (null != field.LaunchingEventNotifyPopup)
                return;

            field.LaunchingEventNotifyPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LaunchingEventNotifyPopup>.Load(LoadCompleteNotifyPopup);
        }

        private static void LoadCompleteNotifyPopup(NGameObject.NObject.NField.NControl.LaunchingEventNotifyPopup objectControl)
        {
            objectControl.Control.Enable(true);
            objectControl.Control.ButtonClose.Handler = new NHandler.NControl.NLaunchingEventReward.NofityPopupClose();
        }

        public static void CloseNotifyPopup()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.LaunchingEventNotifyPopup)
                return;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LaunchingEventNotifyPopup>.Unload(field.LaunchingEventNotifyPopup);
            field.LaunchingEventNotifyPopup = null;
        }

        private static NGameObject.NControl.LaunchingEventReward GetControl()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Field itself may be null here, so every caller gets null instead of an exception.
            if (null == field || null == field.LaunchingEventReward)
                return null;
            return field.LaunchingEventReward.Control;
        }
    }
}
