/*
 * Lets the user type a development command. OnUp clears the input label and opens the keyboard
 * with CallbackInput as its callback. Each callback stores the text in the option's CommandValue
 * and mirrors it in the label.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class CommandInput : NBase.NObject.IHandler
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
			var ui = NGameObject.NObject.Static.Instance.Field.Option;
			var control = ui.Control;
			control.commandInputText.SetText(string.Empty, false);			
			Keyboard.Open(CallbackInput, true);
		}

		public void CallbackInput(string text, bool isEnd)
		{
			NGameObject.NObject.Static.Instance.Field.Option.CommandValue = text;
			NGameObject.NObject.Static.Instance.Field.Option.Control.commandInputText.SetText(text, false);
			
			// When input ends, the keyboard closes and a non-empty command is sent. An empty
			// command is dropped without sending.
			if(isEnd)
			{
				Keyboard.Close();
				
				var ui = NGameObject.NObject.Static.Instance.Field.Option;
				var control = ui.Control;
				
				if (ui.CommandValue.Equals(string.Empty))
					return;

				Logic.NPerform.NGame.NDevelop.CQ_Command.Send(ui.CommandValue);
			}
			
			
		}
		#endregion

	}
}
