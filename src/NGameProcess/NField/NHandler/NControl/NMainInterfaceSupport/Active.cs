/*
 * Toggles the support panel on the main interface and rewrites its extended-attendance title with
 * the current month. It also keeps the hot-time alarm visible only while the panel is hidden.
 */
using System;

using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NUI;

using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameObject.NControl.NMainInterface;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport
{
	public class Active : IHandler
	{
		public Active()
		{
		}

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

			NGameObject.NControl.NMainInterface.Support support = field.MainInterface.Control.Support;
			support.SetActive(!support.IsActive);

			string format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("MainInterface_Support_AttendantExtendMonth");
			// The month comes from server time converted to local time, so a server clock in March
			// puts 3 into the template's first placeholder.
			string message = String.Format(format, Swift.Infra.Clock.Static.ServerTime.LocalTime().Month);
			support.AttendantExtendTitle.SetText(message, false);

			HotTimeAlarm HT = field.MainInterface.Control.HotTimeAlarm;
			// With no hot-time entries the alarm's active state is left as it was.
			if (HT.List.Count > 0) HT.gameObject.SetActive(!support.IsActive);
		}
	}
}
