/*
 * Runs one preset dev command, given at construction, with the number typed into the easy input.
 * The input is reset after either kind of send.
 */
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;


namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class EasyDevCommandTouchListItem : NBase.NObject.IHandler
	{
		private string command;

		public EasyDevCommandTouchListItem(string command)
		{
			this.command = command;
		}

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
            NGameObject.NControl.NOption.DevCommandSet control = ui.Option.Control.EasyDevCommandSet;

			long id;
			// When the input parses as a long, it is appended after a space; otherwise the command
			// is sent alone. With command 'Add', input '-25' sends 'Add -25' and empty input sends
			// 'Add'.
			bool result = long.TryParse(control.InputText.Label.text, out id);

			if (false == result)
			{				
				Logic.NPerform.NGame.NDevelop.CQ_Command.Send(command);
				control.Initialize();
				return;
			}
			
			var value = id;
			Logic.NPerform.NGame.NDevelop.CQ_Command.Send(command + " " + value);
			control.Initialize();
		}
		#endregion

	}
}
