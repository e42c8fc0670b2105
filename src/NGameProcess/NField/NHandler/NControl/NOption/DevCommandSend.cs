/*
 * Sends the command built from the dev command menus. Labels are joined left to right with single
 * spaces, stopping at the first empty label. Menus reading 'Item', 'Add' and '' give 'Item Add';
 * if the first label is empty, an empty string is sent.
 */
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;


namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class DevCommandSend : NBase.NObject.IHandler
	{

		#region IHandler implements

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
            var ui = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Option control = ui.Option.Control;

			string command = string.Empty;
			int commandCount = 0;

			foreach (var devCommandItem in control.DevCommandMenu)
			{
				string text = devCommandItem.text.Label.text;

				if (string.IsNullOrEmpty(text))
					break;

				if (0 < commandCount)
					command += " ";

				command += text;

				commandCount++;
			}

			Logic.NPerform.NGame.NDevelop.CQ_Command.Send(command);
		}
		#endregion

	}
}
