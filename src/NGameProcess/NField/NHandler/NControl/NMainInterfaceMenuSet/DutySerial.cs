/*
 * Menu button that opens the duty window on its serial tab. OnUp requests the window from the UI
 * loader and keeps the returned object in field.Duty. LoadComplete then sets it up: serial type,
 * close and claim-all handlers, only the serial list visible, and new tasks allocated. It also
 * lights the claim-all button when any serial row can be rewarded.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NPerform.NGame.NDuty;
using Logic.NFeature.NProperty;
using NGameProcess.NField.NHandler.NControl.NDuty;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class DutySerial : IHandler
    {
	   public void OnDown()
        {
	   }
       
	   public void OnLongDown()
        {
	   }

        public void OnHover()
        {
	   }

        public void OnUp()
        {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// An open window blocks a second load; Close.OnUp clears this reference.
			if (field.Duty != null)
			{
				return;
			}

			field.Duty = Loader<NGameObject.NObject.NField.NControl.Duty>.Load(LoadComplete);

			NGameProcess.NField.NFunction.SystemTutorial.ContactSubject(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight.ESubject.DutySerial);
            
		}

		static private void LoadComplete(NGameObject.NObject.NField.NControl.Duty objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// The callback requires field.Duty to already hold the object that Load returned.
			Swift.Infra.Trace.Assert(objectControl == field.Duty);

			field.Duty.Control.Enable(true);
			// Close and RewardAll read this type to choose the serial menu badge and the serial
			// task tree.
			field.Duty.Control.Type = NGameObject.NControl.Duty.EType.Serial;
			field.Duty.Control.BtnClose.Handler = new NDuty.Close();
			field.Duty.Control.BtnRewardAll.Handler = new NDuty.RewardAll();

			field.Duty.Control.SerialTask.gameObject.SetActive(true);
			field.Duty.Control.DailyTask.gameObject.SetActive(false);
			field.Duty.Control.EventDailyTask.gameObject.SetActive(false);

			// Tasks are allocated before the row states are read below.
			NGameProcess.NField.NFunction.Duty.NewTaskAllocate(false);

			Logic.NFeature.NProperty.Duty dutyProperty = Logic.Static.Entity.User.Property.Duty;
			int listIndex = 0;
			bool canReward = false;
			// The scan stops at the first row in the Reward state; e.g. rows Clear, Reward,
			// Complete stop at the second row with canReward true.
			foreach (System.Collections.Generic.KeyValuePair<int, Logic.NFeature.NProperty.Duty.Task> taskData in dutyProperty.SerialTaskTree)
			{
				Logic.NFeature.NProperty.Duty.Task pDutyTask = taskData.Value;
				NGameObject.NControl.NDuty.DutyListItem pDutyListItem = field.Duty.Control.SerialTask.UITaskList[listIndex];

				if (pDutyListItem.State == NGameObject.NControl.NDuty.DutyListItem.EState.Reward)
				{
					canReward = true;
					break;
				}

				listIndex++;
			}

			// The button's two looks are kept mutually exclusive: one is shown exactly when the
			// other is hidden.
			field.Duty.Control.BtnRewardAll.Active.SetActive(canReward);
			field.Duty.Control.BtnRewardAll.Basic.SetActive(!canReward);
		}
	}
}
