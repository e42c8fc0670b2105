/*
 * Sends the command typed into the option window when released, closing the keyboard first; an
 * empty CommandValue sends nothing.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class CommandSend : NBase.NObject.IHandler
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
			Keyboard.Close();
			
			var ui = NGameObject.NObject.Static.Instance.Field.Option;
			var control = ui.Control;
			
			if (ui.CommandValue.Equals(string.Empty))
				return;

			// Text starting with 'local ' is split on single spaces and run by DevLocalCommand,
			// with 'local' as the first element. Anything else goes through CQ_Command.
			if (ui.CommandValue.StartsWith("local "))
			{
				string[] commands = ui.CommandValue.Split(' ');
				ClientLogic.NDebug.DevLocalCommand.Execute(commands);
			}
			else
			{
				Logic.NPerform.NGame.NDevelop.CQ_Command.Send(ui.CommandValue);
			}
		}
		#endregion
	}
}
