/*
 * Closes the duty window. It clears the new-notification mark on the menu entry that matches the
 * window's type: Daily, or otherwise the serial entry. It then unloads the window, clears its
 * pending reward map and drops the field reference.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NDuty
{
	class Close : IHandler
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
			if (field.Duty.Control.Type == NGameObject.NControl.Duty.EType.Daily)
			{
				field.MainInterface.Control.MenuContainer.SetNewNotify(NGameObject.NControl.NMainInterface.MenuContainer.MenuType.DutyDaily, false);
			}
			else
			{
				field.MainInterface.Control.MenuContainer.SetNewNotify(NGameObject.NControl.NMainInterface.MenuContainer.MenuType.DutySerial, false);
			}

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Duty>.Unload(field.Duty);
			// The reward map is still reached through field.Duty here, so the reference is cleared
			// only afterwards.
			field.Duty.Control.dicReward.Clear();
			// Clearing the reference lets DutySerial.OnUp load the window again.
			field.Duty = null;
		}
	}
}
