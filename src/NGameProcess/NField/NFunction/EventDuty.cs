/*
 * Runs the event daily mission window and its reward flow. Open loads the duty control and stores
 * it in the field object's Duty slot. LoadComplete then shows only the event daily panel, wires
 * its buttons and fills it through BuildList, which keeps the missions whose time window holds and
 * styles each row with UpdateTask. SendReward checks a pressed reward button against the account's
 * task tree and association stock before it sends a request. OnEventReward and OnEventUpdate apply
 * server replies to the matching row of the combined duty popup, found by DutyIndex. The notify
 * popup uses the same load-and-slot pattern as the window.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using static Logic.NFeature.NProperty.EventDuty;
using ClientLogic.Table.NFlyweight.NChronicle;
using UIBase.NComponent.NList;
using NGameObject.NControl.NCombinedDuty;
using UIBase.NComponent;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NHandler.NControl.NCombinedDuty;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NObject;
using Logic.NPerform.NGame.NDuty;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameProcess.NField.NFunction
{
    public static class EventDuty
    {
		public static void Open()
        {
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            // A non-null slot means the window is already open or still loading, because the slot
            // is set as soon as Load returns.
            if (fieldObject.Duty != null)
            {
                return;
            }
			// The assert in LoadComplete needs this assignment to exist before the callback runs.
			// Close clears the slot so a later Open can load the window again.
			fieldObject.Duty = Loader<NGameObject.NObject.NField.NControl.Duty>.Load(LoadComplete);
        }
		
		private static void LoadComplete(NGameObject.NObject.NField.NControl.Duty objectControl)
        {
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			// The callback must belong to the control held in the slot. A control from an earlier
			// load that was since unloaded would fail here.
			Swift.Infra.Trace.Assert(objectControl == fieldObject.Duty);

			// 按钮
			objectControl.Control.BtnRewardAll.Disable();
			// Of the four task panels, only the event daily one stays visible.
			objectControl.Control.DailyTask.gameObject.SetActive(false);
			objectControl.Control.SerialTask.gameObject.SetActive(false);
			objectControl.Control.EventSerialTask.gameObject.SetActive(false);
			objectControl.Control.EventDailyTask.gameObject.SetActive(true);

			// 窗口
            objectControl.Control.Enable();
            objectControl.Control.Type = NGameObject.NControl.Duty.EType.EventDaily;
			objectControl.Control.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NEventDuty.Close();
			objectControl.Control.EventDailyTask.ButtonAssociation.Handler = new NGameProcess.NField.NHandler.NControl.NEventDuty.Association();
			objectControl.Control.EventDailyTask.ButtonShowID.Handler = new NGameProcess.NField.NHandler.NControl.NLaunchingEventReward.ShowID();
			objectControl.Control.EventDailyTask.ButtonQuestion.Handler = new NGameProcess.NField.NHandler.NControl.NEventDuty.Question();

			// The list is filled before the association buttons are set, but neither step depends
			// on the other.
			BuildList(objectControl.Control.EventDailyTask.UIList);

			// 연합버튼
			Logic.NFeature.NProperty.Association.Stock stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);
			// Without an association stock, the association button is offered and the ID button is
			// disabled. With a stock, the two are swapped. LoginSuccess applies the second layout
			// later without reopening the window.
			if( stock == null ){
				fieldObject.Duty.Control.EventDailyTask.ButtonAssociation.Enable();
				fieldObject.Duty.Control.EventDailyTask.ButtonShowID.Disable();
			}else{
				fieldObject.Duty.Control.EventDailyTask.ButtonAssociation.Disable();
				fieldObject.Duty.Control.EventDailyTask.ButtonShowID.Enable();
			}
        }


		/// <summary>
		/// Fills the list with the event duty missions live now: unclaimed ones by Sort, then claimed
		/// ones. The duty window and the combined duty popup both show it.
		/// </summary>
		internal static void BuildList(UIBase.NComponent.CUIListNew list)
		{
			// EventDyty
            List<Task> rewardTaskList = new List<Task>();
            List<KeyValuePair<int, Task>> progressTaskDict = new List<KeyValuePair<int, Task>>();

			// The same server-derived local time is used for the time-window filter and for the
			// end-date check on every row.
			System.DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime ();

			foreach (KeyValuePair<int, Task> pair in Logic.Static.Entity.Account.EventDuty.TaskTree)
			{
				Task task = pair.Value;
				if (null == task)
                {
					continue;
				}
				Logic.NTable.NDynamic.EventDuty data = task.Flyweight;
				if (null == data)
				{
					continue;
				}

				// 이벤트 채널 중복 오류. 제외처리
				if(data.Type == 17)
				{
					continue;
				}

				// Both bounds are inclusive, so a task is kept when StartTime <= time <= EndTime.
				// This also means EndTime - time is never negative further down.
				if(time < data.StartTime || time > data.EndTime)
				{
					continue;
				}


				// 보상
				if (task.Received)
				{
					// Claimed tasks are held back so they are listed after every unclaimed task,
					// in tree order.
					rewardTaskList.Add (task);
				}
				// 진행

				else
				{
					// Sort is the ordering key; unclaimed missions sharing a Sort value
					// keep their tree order.
					progressTaskDict.Add (new KeyValuePair<int, Task> (task.Flyweight.Sort, task));
				}
            }

			// 진행중 EventDuty
			var orderedList = progressTaskDict.OrderBy (x => x.Key);
			// Keys are ascending, so Sort values 5, 2, 5 give rows in the order 2, 5, 5.
			foreach (KeyValuePair<int, Task> pair in orderedList) 
			{
				
				Task task = pair.Value;
				if (null == task)
				{
					continue;
				}
				Logic.NTable.NDynamic.EventDuty data = task.Flyweight;
				if (null == data)
				{
					continue;
				}

				// 리스트에 추가
				UIBase.NObject.NList.UIListItem item = list.Add (new ListItem (), true);

				// DutyListItem 컨트롤 얻기
				CombinedDutyListItem ui = item as CombinedDutyListItem;
                // Rows store the task index as a ushort. SendReward, OnEventReward and
                // OnEventUpdate all find a row by comparing this field with task.Index.
                ui.DutyIndex = (ushort)task.Index;
                // Only unclaimed rows get a Reward handler here. The claimed rows built below get
                // none.
                ui.BtnReward.Handler = new NGameProcess.NField.NHandler.NControl.NEventDuty.Reward ();

				// 아이콘 설정
				EventDutyIcon.Flyweight eventDutyIcon = EventDutyIcon.Static.Instance.Container.Search(data.Icon) as EventDutyIcon.Flyweight;
				string iconName = eventDutyIcon.IconName.Value;
                ui.sortIcon.SetSprite (iconName);
                ui.RewardIcon.SetActive (false);
				// The event daily reward icon replaces the general reward icon on these rows.
				ui.RewardIconEventDaily.SetActive (true);
				// 이벤트 날짜 설정
				System.TimeSpan timespan = data.EndTime - time;
				// Days is the whole-day part of the span. An end 365 days and 23 hours away still
				// shows the date, while one 366 days away leaves eventEntTime untouched.
				if (timespan.Days <= 365) 
				{
					string endTimeHeader = Language.Static.Instance.GetMessage ("UI_EventDuty_EndTime");
					// The localized header gets the end date's year, month and day as arguments 0,
					// 1 and 2.
					endTimeHeader = string.Format (endTimeHeader, data.EndTime.Year, data.EndTime.Month, data.EndTime.Day);
					ui.eventEntTime.Enable ();
					ui.eventEntTime.SetText (endTimeHeader);
				}

				// 진행 상태 반영
                UpdateTask(task, ui);
			}

			// 완료된 EventDuty
			foreach (Task task in rewardTaskList)
			{
				// Tasks reach this list only after passing the null and time checks in the first
				// loop, so the flyweight is read without another check.
				Logic.NTable.NDynamic.EventDuty data = task.Flyweight;
				// 리스트에 추가
				UIBase.NObject.NList.UIListItem item = list.Add (new ListItem (), true);

				// DutyListItem 컨트롤 얻기
				CombinedDutyListItem ui = item as CombinedDutyListItem;
                ui.DutyIndex = (ushort)task.Index;

				// 아이콘 설정
				EventDutyIcon.Flyweight eventDutyIcon = EventDutyIcon.Static.Instance.Container.Search(data.Icon) as EventDutyIcon.Flyweight;
				string iconName = eventDutyIcon.IconName.Value;
                ui.sortIcon.SetSprite (iconName);
				// 진행 상태 반영
                UpdateTask(task, ui);
				// 보상 완료 UI 표현
				ui.buttonCompleteImage.gameObject.SetActive (true);
				ui.frameCover.gameObject.SetActive (true);
				// This gives claimed rows the same button state that UpdateTask uses for an
				// unfinished mission.
				ui.BtnReward.SetState (false,true);
				ui.RewardIcon.SetActive (false);
				ui.RewardIconEventDaily.SetActive (true);

				// 이벤트 날짜 설정
				System.TimeSpan timespan = data.EndTime - time;
				if (timespan.Days <= 365) 
				{
					string endTimeHeader = Language.Static.Instance.GetMessage ("UI_EventDuty_EndTime"); 
					endTimeHeader = string.Format (endTimeHeader, data.EndTime.Year, data.EndTime.Month, data.EndTime.Day);
					ui.eventEntTime.Enable ();
					ui.eventEntTime.SetText (endTimeHeader);
				}
			}
		}

        /// <summary>
        /// Picks one of two row styles. For Count 3 and TargetCount 10, the row gets Normal state,
        /// text "[FDF077]3[-] / 10" and bar 0.3; the float cast stops 3/10 from becoming 0. For
        /// Count 12, the row gets Reward state, text "10 / 10" and bar 1. A TargetCount of 0 with
        /// Count 0 also falls into the Reward branch.
        /// </summary>
        private static void UpdateTask(Task task, CombinedDutyListItem dutyItem)
        {	
            // 미션 진행 중
            if (task.Count < task.Flyweight.TargetCount)
            {
                dutyItem.progressFinish = false;
                dutyItem.progressText.text = string.Format("[FDF077]{0}[-] / {1}", task.Count, task.Flyweight.TargetCount);
                dutyItem.progress.value = (float)task.Count / task.Flyweight.TargetCount;
                dutyItem.State = CombinedDutyListItem.EState.Normal;
                dutyItem.frameCover.gameObject.SetActive (false);
                dutyItem.buttonRunImage.gameObject.SetActive (false);
                dutyItem.buttonFinishImage.gameObject.SetActive (true);
                dutyItem.buttonCompleteImage.gameObject.SetActive (false);
                dutyItem.progressBarRunImage.gameObject.SetActive (true);
                dutyItem.progressBarFinishImage.gameObject.SetActive (false);
                dutyItem.BtnReward.SetState (false,true);
            }
            // 보상 받기 가능
            else
            {
                dutyItem.progressFinish = true;
                dutyItem.progressText.text = string.Format("[FFA0A0]{0} / {1}", task.Flyweight.TargetCount, task.Flyweight.TargetCount);
                dutyItem.progress.value = 1;
                dutyItem.State = CombinedDutyListItem.EState.Reward;
                dutyItem.frameCover.gameObject.SetActive (false);
                dutyItem.buttonRunImage.gameObject.SetActive (true);
                dutyItem.buttonFinishImage.gameObject.SetActive (false);
                dutyItem.buttonCompleteImage.gameObject.SetActive (false);
                dutyItem.progressBarRunImage.gameObject.SetActive (false);
                dutyItem.progressBarFinishImage.gameObject.SetActive (true);
                dutyItem.BtnReward.SetState (true,true);
            }


            // 텍스트 설정
            string title = Language.Static.Instance.GetMessage (task.Flyweight.Title);
			// Title and Desc are message keys that are resolved through the language table.
			string desc = Language.Static.Instance.GetMessage (task.Flyweight.Desc);
			// Tag conversion runs before string.Format. Any {0} left after conversion then
			// receives TargetCount, so with TargetCount 5, "Win {0} times" becomes "Win 5 times".
			desc = NGameProcess.NField.NFunction.NTag.Static.Instance.Convert (task.Flyweight, desc);
			desc = string.Format(desc, task.Flyweight.TargetCount);

            // 아이콘 설정
            EventDutyIcon.Flyweight eventDutyIcon = EventDutyIcon.Static.Instance.Container.Search(task.Flyweight.Icon) as EventDutyIcon.Flyweight;
            dutyItem.sortIcon.SetSprite(eventDutyIcon.IconName.Value);

            // The raw message keys are kept in DefaultText, next to the resolved strings set just
            // below.
            dutyItem.sortTitle.DefaultText = task.Flyweight.Title;
            dutyItem.description.DefaultText = task.Flyweight.Desc;

			dutyItem.sortTitle.SetText (title);
			dutyItem.description.SetText ("[777777]" + desc);
            // DutyIndex is set again here, so rows refreshed through OnEventUpdate keep the index
            // they are looked up by.
            dutyItem.DutyIndex = (ushort)task.Index;
        }
		
		public static void Close()
        {
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			// The slot is cleared after unloading so Open's guard lets the window load again.
			Loader<NGameObject.NObject.NField.NControl.Duty>.Unload(fieldObject.Duty);
			fieldObject.Duty = null;
		}

		/// <summary>
		/// Reads the pressed button from the shared Temp slot and returns when it is empty. It
		/// climbs to the enclosing row and looks the task up by the row's DutyIndex, returning
		/// silently for an unknown index. Of the four combinations of completion and association,
		/// only complete-with-association sends a request. The other three notify the player, reset
		/// the button and clear the popup's pending reward state.
		/// </summary>
		public static void SendReward()
		{			
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			CUIButton btn = UIBase.NComponent.Static.Instance.Temp;
			if (null == btn)
            {
				return;
			}
			CombinedDutyListItem dutyListItem = btn.GetComponentInParent<CombinedDutyListItem>();
			if (false == Logic.Static.Entity.Account.EventDuty.TaskTree.ContainsKey(dutyListItem.DutyIndex))
			{
				return;
			}

			Logic.NFeature.NProperty.EventDuty.Task task = Logic.Static.Entity.Account.EventDuty.TaskTree[dutyListItem.DutyIndex];

			// This is the same completion test UpdateTask uses to choose the Reward state.
			bool isCompleteMission = task.Count >= task.Flyweight.TargetCount;
			bool isAssociation = false;
			Logic.NFeature.NProperty.Association.Stock stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);
			if( stock != null ){
				isAssociation = true;
			}

			if (isCompleteMission && !isAssociation)
			{
				// 보상 받기 실패 - 연합에 가입되어 있지 않습니다.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventDuty_RewardFail_MissionComplete_O_Association_X");					
				// The button stays in the claimable state, so the claim can be retried once an
				// association stock exists.
				dutyListItem.BtnReward.SetState (true,true);
				NGameObject.NControl.CombinedDutyPopup popup = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
				if (popup != null) 
				{
					// Clearing receivingReward and dicReward drops any pending claim, since no
					// reply will come for this one.
					popup.receivingReward = false;
					popup.dicReward.Clear ();
				}
			}
			else if (!isCompleteMission && !isAssociation)
			{
				// 보상 받기 실패 - 미션을 완료하지지 않았습니다.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("DailyEventDuty_RewardFail_MissionComplete_X_Association_X");					
				// An unfinished mission goes back to the same button state UpdateTask gives it.
				dutyListItem.BtnReward.SetState (false,true);
				NGameObject.NControl.CombinedDutyPopup popup = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
				if (popup != null) 
				{
					popup.receivingReward = false;
					popup.dicReward.Clear ();
				}
			}
			else if (!isCompleteMission && isAssociation)
			{
				// 보상 받기 실패 - 미션을 완료하지지 않았습니다.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventDuty_RewardFail_MissionComplete_X_Association_O");					
				dutyListItem.BtnReward.SetState (false,true);
				NGameObject.NControl.CombinedDutyPopup popup = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
				if (popup != null) 
				{
					popup.receivingReward = false;
					popup.dicReward.Clear ();
				}
			}
			else {
				// 보상 전송
				dutyListItem.BtnReward.SetState (true,true);
				// One answer is awaited before the reward effect plays.
				NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control.RewardAllSendCount = 1;
				Logic.NPerform.NGame.NDuty.QA_EventReward.Send (task.Index);
			}
		}

		/// <summary>
		/// Handles a successful claim reply. It does nothing when the combined duty popup or its
		/// control is not loaded, or when no row has this task's index, and in those cases
		/// RewardAllSendCount is left unchanged. Otherwise it queues a success entry for the row
		/// and removes the index from dicReward.
		/// </summary>
		public static void OnEventReward(Task task)
		{
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			ListItem listItem = null;
			if ((fieldObject.CombinedDutyPopup == null) || (null == fieldObject.CombinedDutyPopup.Control))
			{
				return;
			}
			foreach (ListItem item in fieldObject.CombinedDutyPopup.Control.UIList.ListItem)
			{
				CombinedDutyListItem dutyListItem = item.Item as CombinedDutyListItem;
				if (dutyListItem.DutyIndex == task.Index)
				{
					listItem = item;
					break;
				}
			}
			if (null == listItem)
            {
				return;
			}

			NGameObject.NControl.CombinedDutyPopup control = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
			NGameObject.NControl.NCombinedDuty.Reward.Data rewardData = new NGameObject.NControl.NCombinedDuty.Reward.Data();
			rewardData.success = true;
			CombinedDutyListItem ui = listItem.Item as CombinedDutyListItem;
			rewardData.dutyListItem = ui;

			control.reward.queue.Enqueue (rewardData);
			control.dicReward.Remove ((ushort)task.Index);

			control.RewardAllSendCount -= 1;

			// The effect starts only when the count lands exactly on 0. With the 1 set by
			// SendReward, one reply is enough; with a count of 2, the first reply only queues its
			// row.
			if (control.RewardAllSendCount == 0)
			{
				control.dicReward.Clear ();
				control.reward.RewardEffectStart ();
			}
				
		}

		/// <summary>
		/// Refreshes only the matching row of the combined duty popup, not the duty window's own
		/// list, and does nothing while that popup is not loaded.
		/// </summary>
		public static void OnEventUpdate(Task task)
		{
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

			if ((fieldObject.CombinedDutyPopup == null) || (null == fieldObject.CombinedDutyPopup.Control))
            {
				return;
			}

			foreach(ListItem item in fieldObject.CombinedDutyPopup.Control.UIList.ListItem)
			{
				CombinedDutyListItem dutyListItem = item.Item as CombinedDutyListItem;
				if (dutyListItem.DutyIndex == task.Index)
				{
					UpdateTask(task, dutyListItem);
					break;
				}
			}
		}

		// 로그인 이벤트 연속물 이미 가입
		public static void LoginSuccess()
		{
			// Expects the duty window to be loaded, because fieldObject.Duty.Control is used
			// directly.
			Logic.NFeature.NProperty.Association.Stock stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

			//비활성화
			fieldObject.Duty.Control.EventDailyTask.ButtonAssociation.Disable();
			fieldObject.Duty.Control.EventDailyTask.ButtonShowID.Enable();
		}


		public static void OpenNotifyPopup()
		{
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			// The same guard as Open: a filled slot means the popup is already open or loading.
			if (fieldObject.EventDutyNotifyPopup != null)
			{
				return;
			}
			
			fieldObject.EventDutyNotifyPopup = Loader<NGameObject.NObject.NField.NControl.EventDutyNotifyPopup>.Load(LoadCompleteNofityPopup);
		}
		
		private static void LoadCompleteNofityPopup(NGameObject.NObject.NField.NControl.EventDutyNotifyPopup objectControl)
		{
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			// As in LoadComplete, the slot must already hold the control being completed.
			Swift.Infra.Trace.Assert(objectControl == fieldObject.EventDutyNotifyPopup);

			// 윈도토시
			fieldObject.EventDutyNotifyPopup.Control.Enable();

			// 이벤트 핸들러
			fieldObject.EventDutyNotifyPopup.Control.ButtonClose.Handler = new NGameProcess.NField.NHandler.NControl.NEventDutyNotifyPopup.Close();

		}
		
		public static void CloseNotifyPopup()
		{
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.EventDutyNotifyPopup>.Unload(fieldObject.EventDutyNotifyPopup);
			// The slot is cleared so OpenNotifyPopup can load the popup again.
			fieldObject.EventDutyNotifyPopup = null;
		}


	}
}
