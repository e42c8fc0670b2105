/*
 * Runs the event serial mission view of the duty window. It loads the window prefab, shows only
 * the event serial panel, hides tabs that have no tasks and slides the remaining tabs left, then
 * fills the list with tasks that are inside their time window: unreceived ones sorted by Sort,
 * then received ones. Rewards are claimed one row at a time or for the whole current tab. The
 * control's dicReward maps each pending duty index to its row, and the server replies
 * OnEventReward and OnEventRewardFail count RewardAllSendCount down, starting the reward effect
 * when it reaches zero. OnEventUpdate redraws one row as progress changes, while Capture and
 * Update keep the main interface's event duty menu, its task snapshot and the begin and end
 * notices in step with the server clock. All state lives in the shared field and account
 * singletons, and most calls read field.Duty, so Open must have run first.
 */
namespace NGameProcess.NField.NFunction
{

    using UnityEngine;

    using System.Collections.Generic;
    using System.Linq;

    using Swift.Infra;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Field = NGameObject.NObject.Field;
    using Task = Logic.NFeature.NProperty.EventDuty.Task;
    using EventDutyIcon = ClientLogic.Table.NFlyweight.NChronicle.EventDutyIcon;

    public static class EventSerial
    {
        /// <summary>
        /// Loads the duty window prefab only when the field holds none, so a second call while the
        /// window is stored returns at once. The object returned by Load is kept in field.Duty, and
        /// LoadComplete later asserts that it receives that same object.
        /// </summary>
        public static void Open()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            if (null != field.Duty)
            {
                return;
            }

            // 프리팹 로드
            field.Duty = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Duty>.Load(LoadComplete);
        }

        /// <summary>
        /// Runs when the loader has the prefab ready. It sets the control up for the event serial
        /// view, wires the tab, close and reward-all handlers, then chooses which of the three tabs
        /// to show before filling the list.
        /// </summary>
        static void LoadComplete(NGameObject.NObject.NField.NControl.Duty objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            // 해당 필드와 다른 타입의 Control이라면 문제 있음.
            Trace.Assert(objectControl == field.Duty);

            // The other three task panels share this control, so they are switched off and only
            // the event serial panel stays visible.
            objectControl.Control.DailyTask.gameObject.SetActive(false);
            objectControl.Control.SerialTask.gameObject.SetActive(false);
            objectControl.Control.EventDailyTask.gameObject.SetActive(false);

            // 이벤트 연속 미션 only.
            objectControl.Control.EventSerialTask.gameObject.SetActive(true);

            objectControl.Control.Enable(true);

            // 기본 이벤트 연속 미션으로 설정.
            objectControl.Control.Type = NGameObject.NControl.Duty.EType.EventSerial;

            // Reward-all starts disabled. RefreshTab at the end turns it back on if any row shows
            // its run image.
            objectControl.Control.BtnRewardAll.Disable();

            // 버튼들 핸들러 연결.
            objectControl.Control.EventSerialTask.Tab.Link(new NGameProcess.NField.NHandler.NControl.NEventSerial.EventSerialTab());
            objectControl.Control.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NEventSerial.Close();
            objectControl.Control.BtnRewardAll.Handler = new NGameProcess.NField.NHandler.NControl.NEventSerial.RewardAll();

            // 탭별로 이벤트 수를 카운팅 한다
            int tabGeneralCount = 0;
            // Tasks are counted per TabOrder value: 0 for General, 1 for Cygnus and 2 for Achieve.
            // Other TabOrder values and Type 7 are not counted. This count does not check
            // StartTime or EndTime, so a tab whose tasks are all out of window is still shown, and
            // RefreshTab gives it an empty list.
            int tabCygnusCount = 0;
            int tabAchieveCount = 0;
            foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree)
            {
                Task info = keyPanir.Value;
                Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
                if (flyweight.Type == 7) continue;
                if (flyweight.TabOrder == 0)
                {
                    tabGeneralCount += 1;
                }
                if (flyweight.TabOrder == 1)
                {
                    tabCygnusCount += 1;
                }
                if (flyweight.TabOrder == 2)
                {
                    tabAchieveCount += 1;
                }
            }

            // 이벤트가 없는 탭을 다 숨기고 이벤트가 있는 탭을 앞으로 붙힌다
            Vector3[] savePosition = new Vector3[3];
            // The three slots hold the tabs' layout positions in General, Cygnus, Achieve order.
            // They are read before any tab moves, so hiding a tab does not change them.
            for (int i = 0; i < 3; ++i)
            {
                if (i == 0) savePosition[i] = objectControl.Control.EventSerialTask.GeneralTab.transform.localPosition;
                if (i == 1) savePosition[i] = objectControl.Control.EventSerialTask.CygnusTab.transform.localPosition;
                if (i == 2) savePosition[i] = objectControl.Control.EventSerialTask.AchieveTab.transform.localPosition;
            }

            // hideTabCount is how many earlier tabs were hidden, and each visible tab moves back
            // that many slots. Example: General empty, Cygnus and Achieve not; Cygnus takes slot 1
            // - 1 = 0 and Achieve takes slot 2 - 1 = 1. If all three are empty, no OnChangeTab
            // call is made and RefreshTab uses whatever tabType was already set.
            int hideTabCount = 0;
            Vector3 newPosition = Vector3.zero;
            bool tapChange = false;
            if (tabGeneralCount == 0)
            {
                // A hidden tab is deactivated, parked at the local origin and counted, so later
                // tabs shift forward.
                objectControl.Control.EventSerialTask.GeneralTab.SetActive(false);
                objectControl.Control.EventSerialTask.GeneralTab.transform.localPosition = Vector3.zero;
                hideTabCount++;
            }
            else
            {
                newPosition = savePosition[0 - hideTabCount];
                objectControl.Control.EventSerialTask.AchieveTab.transform.localPosition = newPosition;
                objectControl.Control.EventSerialTask.GeneralTab.SetActive(true);

                // tapChange makes only the first tab with tasks, in General, Cygnus, Achieve
                // order, call OnChangeTab. Later visible tabs see it true and leave the selection
                // alone.
                if (tapChange == false)
                {
                    objectControl.Control.EventSerialTask.OnChangeTab(NGameObject.NControl.NDuty.EventSerial.TabType.General);
                    tapChange = true;
                }
            }

            if (tabCygnusCount == 0)
            {
                objectControl.Control.EventSerialTask.CygnusTab.SetActive(false);
                objectControl.Control.EventSerialTask.CygnusTab.transform.localPosition = Vector3.zero;
                hideTabCount++;
            }
            else
            {
                newPosition = savePosition[1 - hideTabCount];
                objectControl.Control.EventSerialTask.CygnusTab.transform.localPosition = newPosition;
                objectControl.Control.EventSerialTask.CygnusTab.SetActive(true);

                if (tapChange == false)
                {
                    objectControl.Control.EventSerialTask.OnChangeTab(NGameObject.NControl.NDuty.EventSerial.TabType.Cygnus);
                    tapChange = true;
                }
            }

            if (tabAchieveCount == 0)
            {
                objectControl.Control.EventSerialTask.AchieveTab.SetActive(false);
                objectControl.Control.EventSerialTask.AchieveTab.transform.localPosition = Vector3.zero;
                hideTabCount++;
            }
            else
            {
                newPosition = savePosition[2 - hideTabCount];
                objectControl.Control.EventSerialTask.AchieveTab.transform.localPosition = newPosition;
                objectControl.Control.EventSerialTask.AchieveTab.SetActive(true);

                if (tapChange == false)
                {
                    objectControl.Control.EventSerialTask.OnChangeTab(NGameObject.NControl.NDuty.EventSerial.TabType.Achievement);
                    tapChange = true;
                }
            }
            // RefreshTab filters by the current tabType, so it must run after OnChangeTab has
            // picked the first visible tab.
            RefreshTab();
        }

        public static void RefreshTab()
        {
            // Redraws the field's own duty window. It reads field.Duty.Control without a null
            // check, so the window must be open.
            NGameObject.NControl.Duty control = NGameObject.NObject.Static.Instance.Field.Duty.Control;
            RefreshTab(control.EventSerialTask, control.BtnRewardAll);
        }

        /// <summary>
        /// The same for any view of the event serial tasks (the duty window's or the combined duty
        /// popup's) with its reward-all button.
        /// </summary>
        public static void RefreshTab(NGameObject.NControl.NDuty.EventSerial eventSerialTask, UIBase.NComponent.CUIButton btnRewardAll)
        {
            // UI 초기화

			eventSerialTask.UIList.ResetPosition ();
			// The list is cleared and rebuilt on every call, so no rows carry over from a previous
			// tab or refresh.
			eventSerialTask.UIList.RemoveAll ();

            // 완료된 퀘스트는 전시 순서상 뒤로 배치.
            List<Task> CompleteTrees = new List<Task>();

            // Server time converted to local time is the clock for the event window. A task is
            // kept when StartTime <= now <= EndTime, so both ends count as inside.
            System.DateTime CurrentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // A list of pairs rather than a dictionary, so several tasks may share one Sort value.
            List<KeyValuePair<int, Task>> SortTree = new List<KeyValuePair<int, Task>>();

            foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree)
            {
                Task info = keyPanir.Value;
                Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
                if (null == flyweight) continue;
                if (flyweight.Type == 7) continue;
                if (CurrentTime < flyweight.StartTime || CurrentTime > flyweight.EndTime) continue;
                // Only tasks whose TabOrder equals this view's current tabType are listed. The
                // cast compares the tab enum with the table's integer value.
                if (flyweight.TabOrder != (int)eventSerialTask.tabType) continue;
                if (info.Received)
                {
                    CompleteTrees.Add(info);
                }
                else
                {
                    // Sort is the ordering key; unreceived tasks sharing a Sort value keep their
                    // tree order.
                    SortTree.Add(new KeyValuePair<int, Task>(info.Flyweight.Sort, info));
                }
            }

            // Example: Sort values 5, 2, 5 give the row with 2 first, then the two 5s in the order
            // TaskTree yielded them.
            var orderTask = SortTree.OrderBy(x => x.Key);
            foreach (KeyValuePair<int, Task> keyPanir in orderTask)
            {
                NGameObject.NControl.NDuty.DutyListItem dutyItem;

                Task info = keyPanir.Value;
                Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
				// Each row becomes a DutyListItem whose DutyIndex is the task Index cast to
				// ushort. Indexes above 65535 wrap under that cast, and every later lookup
				// compares rows with tasks through this field.
				dutyItem = eventSerialTask.UIList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NDuty.DutyListItem;
                dutyItem.DutyIndex = (ushort)info.Index;

                // 이벤트 듀티는 완료되도 삭제 하지 않으므로 보상 버튼에 Handler 연결.
                dutyItem.BtnReward.Handler = new NGameProcess.NField.NHandler.NControl.NEventSerial.Reward();

                // 미션 아이콘.
                var entry = EventDutyIcon.Static.Instance.Container.Search(flyweight.Icon) as EventDutyIcon.Flyweight;
                // UpdateTask repeats this icon lookup and sets the same sprite again.
                string giftSpriteName = entry.IconName.Value;

                dutyItem.sortIcon.SetSprite(giftSpriteName);
                
                string textEndTime = Language.Static.Instance.GetMessage("UI_EventDuty_EndTime");
                // The localized message is used as a format string with the end date's year, month
                // and day as its arguments. Only unreceived rows get this end date text.
                textEndTime = string.Format(textEndTime, flyweight.EndTime.Year, flyweight.EndTime.Month, flyweight.EndTime.Day);

                dutyItem.eventEntTime.Enable();
                dutyItem.eventEntTime.SetText(textEndTime);

                // UpdateTask fills the progress, State, texts and reward display. Whether it turns
                // the run image on decides the reward-all button further down.
                UpdateTask(info, dutyItem);
            }

            // 완료된 퀘스트들 정렬.
            foreach (Task info in CompleteTrees)
            {
                // Received rows get no Reward handler and no end date. After UpdateTask they are
                // overridden with the complete image, the cover frame and a disabled reward
                // button, whatever progress UpdateTask drew.
                NGameObject.NControl.NDuty.DutyListItem dutyItem;

                Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
				dutyItem = eventSerialTask.UIList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NDuty.DutyListItem;
                dutyItem.DutyIndex = (ushort)info.Index;

                var entry = EventDutyIcon.Static.Instance.Container.Search(flyweight.Icon) as EventDutyIcon.Flyweight;
                string giftSpriteName = entry.IconName.Value;

                dutyItem.sortIcon.SetSprite(giftSpriteName);
                UpdateTask(info, dutyItem);

                // 받았다고 표시.
                dutyItem.buttonCompleteImage.gameObject.SetActive(true);
                dutyItem.frameCover.gameObject.SetActive(true);

                // 버튼 숨기기.
                dutyItem.BtnReward.SetState(false);
            }

            // Reward-all is enabled when any row in the list has an active run image. UpdateTask
            // turns that image on only when Count >= TargetCount.
            bool buttonRunActive = false;
            foreach (UIBase.NComponent.NList.ListItem item in eventSerialTask.UIList.ListItem)
            {
                NGameObject.NControl.NDuty.DutyListItem resultItem = item.Item as NGameObject.NControl.NDuty.DutyListItem;
                buttonRunActive |= resultItem.buttonRunImage.gameObject.activeInHierarchy;
            }
            btnRewardAll.SetState(buttonRunActive, true);
        }

        /// <summary>
        /// Draws one row from a task. The progress branch sets State to Normal or Reward, and
        /// SendReward and SendRewardAll read that State to decide whether a claim is sent. Example:
        /// Count 3 of TargetCount 10 gives text 3 / 10 and a bar of 0.3. Count 12 of 10 shows 10 /
        /// 10 and a full bar, because the text uses TargetCount twice.
        /// </summary>
        static void UpdateTask(Task task, NGameObject.NControl.NDuty.DutyListItem dutyItem)
        {
            if (task.Count < task.Flyweight.TargetCount)
            {
                dutyItem.progressFinish = false;
                dutyItem.progressText.text = string.Format("[FDF077]{0}[-] / {1}", task.Count, task.Flyweight.TargetCount);
                // Both operands are cast to float so a partial count does not round down to 0
                // through integer division.
                dutyItem.progress.value = ((float)task.Count / (float)task.Flyweight.TargetCount);

                dutyItem.State = NGameObject.NControl.NDuty.DutyListItem.EState.Normal;
                dutyItem.frameCover.gameObject.SetActive(false);
                dutyItem.buttonRunImage.gameObject.SetActive(false);
                dutyItem.buttonFinishImage.gameObject.SetActive(true);
                dutyItem.buttonCompleteImage.gameObject.SetActive(false);
                dutyItem.progressBarRunImage.gameObject.SetActive(true);
                dutyItem.progressBarFinishImage.gameObject.SetActive(false);

                // 받을 수 있는 상태가 아님.
                dutyItem.BtnReward.SetState(false);
            }
            else
            {
                // progressFinish, the Reward state, the run image and an enabled reward button are
                // set together here. These are what mark a row as claimable.
                dutyItem.progressFinish = true;
                dutyItem.progressText.text = string.Format("[FFA0A0]{0} / {1}", task.Flyweight.TargetCount, task.Flyweight.TargetCount);
                dutyItem.progress.value = 1.0f;

                dutyItem.State = NGameObject.NControl.NDuty.DutyListItem.EState.Reward;
                dutyItem.frameCover.gameObject.SetActive(false);
                dutyItem.buttonRunImage.gameObject.SetActive(true);
                dutyItem.buttonFinishImage.gameObject.SetActive(false);
                dutyItem.buttonCompleteImage.gameObject.SetActive(false);
                dutyItem.progressBarRunImage.gameObject.SetActive(false);
                dutyItem.progressBarFinishImage.gameObject.SetActive(true);

                // 버튼 보이기.
                dutyItem.BtnReward.SetState(true);
            }

            // Title and Desc are message keys. The resolved description goes through NTag
            // conversion and then string.Format, so its placeholders receive a single argument
            // chosen below.
            string title = Language.Static.Instance.GetMessage(task.Flyweight.Title);
            string description = Language.Static.Instance.GetMessage(task.Flyweight.Desc);
            description = NTag.Static.Instance.Convert(task.Flyweight, description);

            if (task.Flyweight.TargetType == 3)
            {
                // [ 타겟 타입 ] 3항목 : target_index를 사용하는 항목
                description = string.Format(description, task.Flyweight.TargetIndex);
            }
            else
            {
                // Every target type other than 3 fills the placeholder with TargetCount.
                description = string.Format(description, task.Flyweight.TargetCount);
            }
            
            // 미션 아이콘.
            var entry = EventDutyIcon.Static.Instance.Container.Search(task.Flyweight.Icon) as EventDutyIcon.Flyweight;

            dutyItem.sortIcon.SetSprite(entry.IconName.Value);
            // DefaultText keeps the raw message keys, while SetText shows the resolved strings.
            dutyItem.sortTitle.DefaultText = task.Flyweight.Title;
            dutyItem.description.DefaultText = task.Flyweight.Desc;
            dutyItem.sortTitle.SetText(title);

            // Daily tasks get the localized daily label before the description. For others the
            // text starts with a single space before the colour tag.
            string descriptionText1 = string.Empty;
            if (task.Flyweight.Daily == true)
            {
                string dailyText = Language.Static.Instance.GetMessage("UI_EventDuty_Daily");
                descriptionText1 += dailyText;
            }
            
            dutyItem.description.SetText(descriptionText1 + " " + "[777777]" + description);

            // 보상 버튼에 정보 저장.
            dutyItem.DutyIndex = (ushort)task.Index;

            if (null == task.Flyweight.RewardFlyweight)
            {
                // 보상 리스트 없음.
                return;
            }

            // Experience, Money, Cash and GoldLeaf are checked in that order, and the last nonzero
            // one picks which of the four listRewards icons is shown and the count. Example: Money
            // 500 and Cash 20 leave the Cash icon and X 20. If all four are zero, count stays 0
            // and listRewards are left as they were.
            int count = 0;

            if (0 != task.Flyweight.RewardFlyweight.Reward.Experience.Value)
            {
                count = task.Flyweight.RewardFlyweight.Reward.Experience.Value;
                dutyItem.listRewards[0].SetActive(true);
                dutyItem.listRewards[1].SetActive(false);
                dutyItem.listRewards[2].SetActive(false);
                dutyItem.listRewards[3].SetActive(false);
            }

            if (0 != task.Flyweight.RewardFlyweight.Reward.Money.Value)
            {
                count = task.Flyweight.RewardFlyweight.Reward.Money.Value;
                dutyItem.listRewards[0].SetActive(false);
                dutyItem.listRewards[1].SetActive(true);
                dutyItem.listRewards[2].SetActive(false);
                dutyItem.listRewards[3].SetActive(false);
            }

            if (0 != task.Flyweight.RewardFlyweight.Reward.Cash.Value)
            {
                count = task.Flyweight.RewardFlyweight.Reward.Cash.Value;
                dutyItem.listRewards[0].SetActive(false);
                dutyItem.listRewards[1].SetActive(false);
                dutyItem.listRewards[2].SetActive(true);
                dutyItem.listRewards[3].SetActive(false);
            }

            if (0 != task.Flyweight.RewardFlyweight.Reward.GoldLeaf.Value)
            {
                count = task.Flyweight.RewardFlyweight.Reward.GoldLeaf.Value;
                dutyItem.listRewards[0].SetActive(false);
                dutyItem.listRewards[1].SetActive(false);
                dutyItem.listRewards[2].SetActive(false);
                dutyItem.listRewards[3].SetActive(true);
            }

            // RewardText always shows the currency count, even when an item reward is also drawn
            // below.
            dutyItem.RewardText.text = "[F37200]X " + count.ToString();

            //아이템 보상은 보상 리스트에 있는 첫번째 아이템만 표시 해 준다.
			if (0 != task.Flyweight.RewardFlyweight.Reward.ItemElements.Count) 
			{
                // 첫번째 아이템 뽑아오기.
				Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo firstItemDirect = task.Flyweight.RewardFlyweight.Reward.ItemElements.First ();

                // 아이템 플라이웨이트 정보.
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemInfo = firstItemDirect.Item;
                // Only the first element of ItemElements is shown. Its client-side record is
                // reached through the pair field, its IconName becomes the sprite, and its own
                // Count replaces count for the item text.
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemInfo = itemInfo.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // 보상 개수.
				count = firstItemDirect.Count.Value;

                // 아이템 아이콘을 보여줄 곳.
                dutyItem.RewardItem.transform.parent.gameObject.SetActive(true);

                // 아이템 아이콘.
                dutyItem.RewardItem.SetSprite(clientItemInfo.IconName);

                // 아이템 보상 개수.
                dutyItem.RewardItemCount.SetText("[F37200]X " + count.ToString());

                // 아이템인 경우에는 나타날 필요 없음.
                dutyItem.RewardIcon.SetActive(false);
			}
        }

        /// <summary>
        /// Unloads the prefab and clears field.Duty so a later Open loads it again. OnEventReward,
        /// OnEventRewardFail and OnEventUpdate return early while it is null.
        /// </summary>
        public static void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            // 프리팹 해제.
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Duty>.Unload(field.Duty);
            field.Duty = null;
        }

        /// <summary>
        /// Claims the reward for the row whose button was pressed, taken from
        /// UIBase.NComponent.Static.Instance.Temp. Nothing is sent while dicReward still holds
        /// earlier requests, so only one batch is pending at a time. A Normal row shows the
        /// incomplete notice and a Complete row is ignored. Otherwise the row goes into dicReward
        /// with RewardAllSendCount set to 1, so one server reply ends the batch.
        /// </summary>
        public static void SendReward()
        {
            // 눌린 버튼 확인.
            var button = UIBase.NComponent.Static.Instance.Temp;
            if (null == button)
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Duty control = field.Duty.Control;

			// 보상 보내려고 했는지 확인.
            if (control.dicReward.Count != 0)
            {
                return;
            }

            NGameObject.NControl.NDuty.DutyListItem dutyItem;
            // The pressed button sits under a DutyListItem, and its DutyIndex identifies the task
            // to claim.
            dutyItem = button.GetComponentInParent<NGameObject.NControl.NDuty.DutyListItem>();

            // 서버에 있는 퀘스트인지 확인. 정상적이라면 무조건 있을 테니 이 체크는 무시해도 가능.
            if (true == Logic.Static.Entity.Account.EventDuty.TaskTree.ContainsKey(dutyItem.DutyIndex))
            {
                if (dutyItem.State == NGameObject.NControl.NDuty.DutyListItem.EState.Normal)
                {
                    NUI.SystemMessage.Notify("Duty_IncompleteSerial");
                    return;
                }

                if (dutyItem.State == NGameObject.NControl.NDuty.DutyListItem.EState.Complete)
                {
                    // 이미 보상 받아서 없어질 퀘스트.
                    return;
                }

                control.receivingReward = true;

                // 모두 받기 메서드로 보상 보낸 것이 아님.
                control.isRewardAll = false;

                // The row is recorded before the request is sent, so the reply handlers find it by
                // the same ushort key.
                control.dicReward.Add(dutyItem.DutyIndex, dutyItem);
                control.RewardAllSendCount = 1;
                Logic.NPerform.NGame.NDuty.QA_EventReward.Send(dutyItem.DutyIndex);
            }
        }


        /// <summary>
        /// Sends one claim for every claimable task on the current tab and stores how many went out
        /// in RewardAllSendCount. The reward effect then starts only after that many replies. Like
        /// SendReward, it does nothing while dicReward still holds a pending batch.
        /// </summary>
        public static void SendRewardAll()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Duty control = field.Duty.Control;

			// 보상 보내려고 했는지 확인.
            if (control.dicReward.Count != 0)
            {
                return;
            }

            Logic.NFeature.NProperty.Duty duty = Logic.Static.Entity.User.Property.Duty;

            Field NField = NGameObject.NObject.Static.Instance.Field;
            int count = 0;


            bool Notify = false;
            control.receivingReward = true;
			control.isRewardAll = true;

            // Tasks missing from the current list, such as ones outside their time window, are
            // skipped by the lookup below, and received tasks are skipped as well.
            foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree) 
            {
                Task info = keyPanir.Value;
                if (null == info.Flyweight) continue;
                // Received tasks and Daily tasks are never sent by reward-all. A Daily row can
                // still be claimed on its own through SendReward, which checks only the row's
                // State.
                if (info.Received) continue;

                // 일일 초기화되는 이벤트는 모두 받기 제외
                if (info.Flyweight.Daily == true) continue;

                //현재 선택되어진 탭과 리스트가 틀리면 건너 뛰기 한다.
                if (info.Flyweight.TabOrder != (int)control.EventSerialTask.tabType) continue;

                // Each task is matched to its row by DutyIndex. The list holds only in-window
                // tasks of the current tab, so other tasks find no row and are skipped.
                NGameObject.NControl.NDuty.DutyListItem dutyItem = null;
                foreach (UIBase.NComponent.NList.ListItem itemTemp in NField.Duty.Control.EventSerialTask.UIList.ListItem)
                {
                    NGameObject.NControl.NDuty.DutyListItem candidate = itemTemp.Item as NGameObject.NControl.NDuty.DutyListItem;
                    if (null != candidate && candidate.DutyIndex == info.Index)
                    {
                        dutyItem = candidate;
                        break;
                    }
                }
                if (null == dutyItem) continue;

                // Only rows in the Reward state are sent. Each is added to dicReward under its
                // DutyIndex before its request goes out, and a duplicate index would make Add
                // throw.
                if (dutyItem.State != NGameObject.NControl.NDuty.DutyListItem.EState.Reward) continue;
                {
                    Notify = true;
                    control.dicReward.Add(dutyItem.DutyIndex, dutyItem);
                    Logic.NPerform.NGame.NDuty.QA_EventReward.Send(dutyItem.DutyIndex);

                    // 보상 받는 개수 표시하기 위해서.
                    count++;
                }
            }

            // 보상 받을 이벤트가 없을 경우 메시지 표시.
            if(Notify == false)
            {
                // Nothing was claimable, so only the notice is shown and the scroll position stays
                // as it was.
                NUI.SystemMessage.Notify("EventDuty_Incomplete");
            }
            else
            { 
			    // 스크롤을 최상단으로 다시 이동
			    control.EventSerialTask.UIList.ScrollView.transform.localPosition = control.originScrollLocalPosition;
			    control.EventSerialTask.UIList.ScrollView.panel.clipOffset = control.originClipOffset;
            }

            // With nothing sent, this stores 0 and dicReward stays empty, so the next press is not
            // blocked by the pending check.
            control.RewardAllSendCount = count;

            // The button's active visual is switched off and its basic one on, whether or not
            // anything was sent.
            control.BtnRewardAll.Active.SetActive(false);
            control.BtnRewardAll.Basic.SetActive(true);
        }


        /// <summary>
        /// Server reply for one successful claim. It needs the open window, a row in the current
        /// list for the task and a pending dicReward entry under the same index; otherwise the
        /// reply is ignored. Each match queues a success Data for that row and removes the entry.
        /// Example: reward-all sent 3 requests, so replies take the count 3 to 2 to 1 to 0, and the
        /// effect plays the whole queue after the third.
        /// </summary>
        public static void OnEventReward(Task task)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.Duty == null)
            {
                return;
            }
            NGameObject.NControl.NDuty.DutyListItem dutyItem = null;
            UIBase.NComponent.NList.ListItem listItem = null;
			foreach (UIBase.NComponent.NList.ListItem itemTemp in  field.Duty.Control.EventSerialTask.UIList.ListItem) 
            {
                dutyItem = itemTemp.Item as NGameObject.NControl.NDuty.DutyListItem;
				if (dutyItem.DutyIndex == task.Index)
                {
					listItem = itemTemp;
					break;
				}
			}
			if(listItem == null) return;

          
            NGameObject.NControl.Duty control = field.Duty.Control;
            if (control.dicReward.Count == 0)
            {
                return;
            }
            
            // dicReward is keyed by the ushort DutyIndex, so the task Index is cast the same way
            // the rows were.
            ushort key = (ushort)task.Index;
            if (false == control.dicReward.ContainsKey(key))
            {
                return;
            }

            NGameObject.NControl.NDuty.DutyListItem cell = control.dicReward[key];

            // 보상을 갱신.
            cell.RewardFlyweight = task.Flyweight.RewardFlyweight;
            NGameObject.NControl.NDuty.Reward.Data data = new NGameObject.NControl.NDuty.Reward.Data();
            data.success = true;
            data.dutyListItem = cell;

            // 보상 인덱스 넣기.
            control.reward.queue.Enqueue(data);
            control.dicReward.Remove(key);

            control.RewardAllSendCount--;
            if (control.RewardAllSendCount == 0)
            {
                control.dicReward.Clear();
                control.reward.RewardEffectStart();
            }
        }

        /// <summary>
        /// A failed claim carries no task, so no dicReward entry is removed here. A failure Data
        /// with no row is queued and the count still drops. When it reaches zero, dicReward is
        /// cleared in full, which also drops any entries left by failures.
        /// </summary>
        public static void OnEventRewardFail()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.Duty == null)
            {
                return;
            }

            NGameObject.NControl.Duty control = field.Duty.Control;

            // 보상 처리 안했다고 표시한다.
            control.RewardAnimationDutyItem = null;

            control.RewardAllSendCount--;

            NGameObject.NControl.NDuty.Reward.Data data = new NGameObject.NControl.NDuty.Reward.Data();
            data.success = false;
            data.dutyListItem = null;
            control.reward.queue.Enqueue(data);
            if (control.RewardAllSendCount == 0)
            {
                control.dicReward.Clear();
                control.reward.RewardEffectStart();
            }
        }

        /// <summary>
        /// Runs when a task's progress changes. It redraws only the matching row in the current
        /// list, if there is one, then recomputes the reward-all button as RefreshTab does. A task
        /// on another tab or out of window has no row, so only the button is recomputed.
        /// </summary>
        public static void OnEventUpdate(Task task) 
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			// 듀티가 안 열려있으면 여기서 처리 안함.
			if (null == field.Duty || null == field.Duty.Control)
				return;
			
			// 퀘스트 타납 선택해 둔 것에 해당 퀘스트가 있는지 검사.
			foreach (UIBase.NComponent.NList.ListItem item in field.Duty.Control.EventSerialTask.UIList.ListItem) 
			{
				NGameObject.NControl.NDuty.DutyListItem resultItem = item.Item as NGameObject.NControl.NDuty.DutyListItem;

				if (resultItem.DutyIndex == task.Index)
				{
                    UpdateTask(task, resultItem);
                    break;
				}
			}
			
			//하나라도 카운트가 차 있다면 모두 받기 버튼을 활성화 해 준다.
			bool buttonRunActive = false;
            foreach (UIBase.NComponent.NList.ListItem item in field.Duty.Control.EventSerialTask.UIList.ListItem)
            {
                NGameObject.NControl.NDuty.DutyListItem resultItem = item.Item as NGameObject.NControl.NDuty.DutyListItem;
                // Once any row shows its run image the flag stays true. The loop still visits
                // every row.
                if(buttonRunActive == false)
                {
                    buttonRunActive = resultItem.buttonRunImage.gameObject.activeInHierarchy;
                }
            }
            field.Duty.Control.BtnRewardAll.SetState(buttonRunActive, true);
        }

        /// <summary>
        /// Rebuilds the main interface's EventDutyTree as a snapshot of tasks that are in their
        /// window, not Daily, not received and not Type 7. Keys run 0, 1, 2 in TaskTree order
        /// rather than by task index, and the tree is cleared first so stale entries never remain.
        /// </summary>
        public static void Capture()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field == null) return;

            Dictionary<int, Task> Trees = field.MainInterface.EventDutyTree;
            Trees.Clear();

            // 전시용 순번.
            byte count = 0;

            System.DateTime CurrentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            Logic.NFeature.NProperty.Duty duty = Logic.Static.Entity.User.Property.Duty;
            foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree)
            {
                Task task = keyPanir.Value;
                if (null == task) continue;
                if (null == task.Flyweight) continue;

                if (task.Flyweight.Type == 7) continue;

                // 완료 후 다시 하루가 지나면 반복 가능함.
                if (task.Flyweight.Daily == true) continue;

                if (task.Received) continue;

                if (CurrentTime < task.Flyweight.StartTime || CurrentTime > task.Flyweight.EndTime) continue;
                Trees.Add((int)count, task);
                ++count;
            }
        }

        /// <summary>
        /// Polled routine for the combined event duty menu. While a package purchase locks updates,
        /// it hides the menu and stops.
        /// </summary>
        public static void Update()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            if (field != null)
            { 
                if (field.IsLockPackageUpdate == true)
                {
                    // 패키지 구매 중이라면 복합일일 메뉴가 열려 있다면 모두 닫아준다 (설정창에서 끈 경우 또 켜져 버림.).
                    if (field.MainInterface.Control.MenuContainer.CombinedEventDutyMenu.gameObject.activeSelf == true)
                    {
                        field.MainInterface.Control.MenuContainer.CombinedEventDutyMenu.gameObject.SetActive(false);
                    }

                    // 패키지 구매 중이면 더이상 진행 하지 않음.
                    return;
                }
            }

            var tmpField = NGameObject.NObject.Static.Instance.Field;
            // Nothing below runs until the tutorial manager reports finished.
            if (!tmpField.TutorialManager.IsFinish)
            {
                return;
            }

            // The first call that finds the menu hidden sets CombinedEventDutyCheck from whether
            // any task is in its window, shows the matching notice, shows and re-sorts the menu,
            // recaptures the snapshot and refreshes the duty alarm. The same test is repeated
            // below, so the flag already matches and no second notice follows unless the window
            // changed in between.
            if (field.MainInterface.Control.MenuContainer.CombinedEventDutyMenu.gameObject.activeSelf == false)
            { 
                System.DateTime CurrentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

                // 현재 진행중인 퀘스트가 있는지 검사
                bool IsProgressQuest = false;
                // A task counts as in progress when its flyweight exists, its Type is not 7 and
                // the server time lies from StartTime to EndTime. Unlike Capture, received and
                // Daily tasks still count.
                foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree)
                {
                    Task info = keyPanir.Value;
                    Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
                    if (null == flyweight) continue;
                    if (flyweight.Type == 7) continue;
                    if (CurrentTime < flyweight.StartTime || CurrentTime > flyweight.EndTime) continue;
                    IsProgressQuest = true;
                    break;
                }

                if(IsProgressQuest == true)
                {
                    tmpField.MainInterface.Control.MenuContainer.CombinedEventDutyCheck = true;
                    NUI.SystemMessage.Notify("EventDuty_Begin");
                }
                else
                {
                    tmpField.MainInterface.Control.MenuContainer.CombinedEventDutyCheck = false;
                    NUI.SystemMessage.Notify("EventDuty_End");
                }
                field.MainInterface.Control.MenuContainer.CombinedEventDutyMenu.gameObject.SetActive(true);
				NFunction.NUI.MainInterface.SortMenu();
                // Capture runs before UpdateDutyAlarm on this path.
                Capture();
                NFunction.NUI.MainInterface.UpdateDutyAlarm();
            }

            // When the flag is set, an end notice appears whenever no task is in its window. When
            // it is not set, a begin notice appears once one is. The flag is updated whenever a
            // notice is shown, so each notice appears once per change.
            if (field.MainInterface.Control.MenuContainer.CombinedEventDutyCheck == true)
            {
                System.DateTime CurrentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

                // 현재 진행중인 퀘스트가 있는지 검사
                bool IsProgressQuest = false;
                foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree)
                {
                    Task info = keyPanir.Value;
                    Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
                    if (null == flyweight) continue;
                    if (flyweight.Type == 7) continue;
                    if (CurrentTime < flyweight.StartTime || CurrentTime > flyweight.EndTime) continue;
                    IsProgressQuest = true;
                    break;
                }
                if (IsProgressQuest == false)
                {
                    field.MainInterface.Control.MenuContainer.CombinedEventDutyCheck = false;
                    NUI.SystemMessage.Notify("EventDuty_End");
                }
            }
            else
            {
                System.DateTime CurrentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

                // 현재 진행중인 퀘스트가 있는지 검사
                bool IsProgressQuest = false;
                foreach (KeyValuePair<int, Task> keyPanir in Logic.Static.Entity.Account.EventDuty.TaskTree)
                {
                    Task info = keyPanir.Value;
                    Logic.NTable.NDynamic.EventDuty flyweight = info.Flyweight;
                    if (null == flyweight) continue;
                    if (flyweight.Type == 7) continue;
                    if (CurrentTime < flyweight.StartTime || CurrentTime > flyweight.EndTime) continue;
                    IsProgressQuest = true;
                    break;
                }
                // While no task is in its window the flag stays false, and nothing is shown on
                // this call.
                if (IsProgressQuest == false) return;
                field.MainInterface.Control.MenuContainer.CombinedEventDutyCheck = true;
				NFunction.NUI.SystemMessage.Notify("EventDuty_Begin");
            }
        }

    }
}
