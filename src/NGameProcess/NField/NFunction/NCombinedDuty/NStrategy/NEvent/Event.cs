/*
 * Sets up and shows the event serial panel of the combined duty popup, with up to three tabs for
 * general, Cygnus and achievement tasks. Initialize counts the account's event tasks per tab
 * order, hides each tab that has no tasks or fails CheckTab, packs the visible tabs toward the
 * first slots, selects the first visible one and refreshes. Show reveals the panel and refreshes
 * new marks, Hide only hides it, and CheckReward and HideMenu defer to the same EventSerial helper
 * the tab layout uses.
 */
namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent
{
	public class Event : IStrategy
	{
		public Event()
		{
		}

		public int EType
		{
			get
			{
				return 0;
			}
		}

		public string TitleLanguageCode
		{
			get
			{
				return "이벤트 업적";
			}
		}

		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.CombinedDutyPopup control = field.CombinedDutyPopup.Control;
			NGameObject.NControl.NDuty.EventSerial eventSerial = control.Event.EventSerial;
			UnityEngine.GameObject gameObject = eventSerial.gameObject;
			// The panel stays hidden after setup; Show is what makes it visible.
			gameObject.SetActive(false);
			// The get-all button starts disabled and receives its RewardAll handler; nothing in
			// this method enables it again.
			control.EventGetAllButton.Disable();
			eventSerial.Tab.Link(new NGameProcess.NField.NHandler.NControl.NEventSerial.EventSerialTab());
			control.EventGetAllButton.Handler = new NGameProcess.NField.NHandler.NControl.NEventSerial.RewardAll();
			int generalCount = 0;
			int cygnusCount = 0;
			int achieveCount = 0;
			// Tasks of type 7 are skipped; the rest are counted by TabOrder 0, 1 or 2, and any
			// other order is ignored.
			foreach (System.Collections.Generic.KeyValuePair<int, Logic.NFeature.NProperty.EventDuty.Task> keyValuePair in Logic.Static.Entity.Account.EventDuty.TaskTree)
			{
				Logic.NFeature.NProperty.EventDuty.Task value = keyValuePair.Value;
				Logic.NTable.NDynamic.EventDuty flyweight = value.Flyweight;
				if (flyweight.Type != 7)
				{
					if (flyweight.TabOrder == 0)
					{
						generalCount++;
					}
					if (flyweight.TabOrder == 1)
					{
						cygnusCount++;
					}
					if (flyweight.TabOrder == 2)
					{
						achieveCount++;
					}
				}
			}
			// Positions are read before any tab is moved, so slot i holds where the i-th tab sits
			// in the layout at this point.
			UnityEngine.Vector3[] positions = new UnityEngine.Vector3[3];
			for (int i = 0; i < 3; i++)
			{
				if (i == 0)
				{
					positions[i] = eventSerial.GeneralTab.transform.localPosition;
				}
				if (i == 1)
				{
					positions[i] = eventSerial.CygnusTab.transform.localPosition;
				}
				if (i == 2)
				{
					positions[i] = eventSerial.AchieveTab.transform.localPosition;
				}
			}
			// hiddenCount shifts visible tabs into earlier slots: if the general tab is hidden and
			// the other two are shown, Cygnus takes slot 1 - 1 = 0 and achievement takes slot 2 -
			// 1 = 1.
			int hiddenCount = 0;
			UnityEngine.Vector3 localPosition = UnityEngine.Vector3.zero;
			// Makes the first visible tab, in the order general, Cygnus, achievement, the selected
			// one; later visible tabs leave the selection unchanged.
			bool tabSelected = false;
			if (generalCount == 0 || (generalCount > 0 && !NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckTab(NGameObject.NControl.NDuty.EventSerial.TabType.General)))
			{
				eventSerial.GeneralTab.SetActive(false);
				// Hidden tabs are moved to the origin and counted, so later visible tabs close the
				// gap they leave.
				eventSerial.GeneralTab.transform.localPosition = UnityEngine.Vector3.zero;
				hiddenCount++;
			}
			else
			{
				localPosition = positions[0 - hiddenCount];
				eventSerial.AchieveTab.transform.localPosition = localPosition;
				eventSerial.GeneralTab.SetActive(true);
				if (!tabSelected)
				{
					eventSerial.OnChangeTab(NGameObject.NControl.NDuty.EventSerial.TabType.General);
					tabSelected = true;
				}
			}
			if (cygnusCount == 0 || (cygnusCount > 0 && !NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckTab(NGameObject.NControl.NDuty.EventSerial.TabType.Cygnus)))
			{
				eventSerial.CygnusTab.SetActive(false);
				eventSerial.CygnusTab.transform.localPosition = UnityEngine.Vector3.zero;
				hiddenCount++;
			}
			else
			{
				localPosition = positions[1 - hiddenCount];
				eventSerial.CygnusTab.transform.localPosition = localPosition;
				eventSerial.CygnusTab.SetActive(true);
				if (!tabSelected)
				{
					eventSerial.OnChangeTab(NGameObject.NControl.NDuty.EventSerial.TabType.Cygnus);
					tabSelected = true;
				}
			}
			if (achieveCount == 0 || (achieveCount > 0 && !NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckTab(NGameObject.NControl.NDuty.EventSerial.TabType.Achievement)))
			{
				eventSerial.AchieveTab.SetActive(false);
				eventSerial.AchieveTab.transform.localPosition = UnityEngine.Vector3.zero;
				hiddenCount++;
			}
			else
			{
				localPosition = positions[2 - hiddenCount];
				eventSerial.AchieveTab.transform.localPosition = localPosition;
				eventSerial.AchieveTab.SetActive(true);
				if (!tabSelected)
				{
					eventSerial.OnChangeTab(NGameObject.NControl.NDuty.EventSerial.TabType.Achievement);
					tabSelected = true;
				}
			}
			// Runs only after visibility, positions and selection of all three tabs have been
			// settled.
			NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.RefreshTab();
		}

		public void Release()
		{
		}

		public void Show()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.CombinedDutyPopup control = field.CombinedDutyPopup.Control;
			control.Event.EventSerial.gameObject.SetActive(true);
			// New marks are refreshed on every show, not only on initialization.
			NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.RefreshTabNewMark();
		}

		public void Hide()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NCombinedDuty.NEvent.Event @event = field.CombinedDutyPopup.Control.Event;
			@event.EventSerial.gameObject.SetActive(false);
		}

		public bool CheckReward()
		{
			// The reward flag comes entirely from the EventSerial helper.
			return NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckReward();
		}

		public bool HideMenu()
		{
			// Hides the menu only when CheckTab fails for all three tab types; unlike Initialize,
			// task counts are not checked.
			if (NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckTab(NGameObject.NControl.NDuty.EventSerial.TabType.General))
			{
				return false;
			}
			if (NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckTab(NGameObject.NControl.NDuty.EventSerial.TabType.Cygnus))
			{
				return false;
			}
			if (NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.CheckTab(NGameObject.NControl.NDuty.EventSerial.TabType.Achievement))
			{
				return false;
			}
			return true;
		}
	}
}
