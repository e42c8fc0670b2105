/*
 * Button handlers for the popup that edits a chair message. Both handlers first compare the
 * account's chat-ban end time with the server time converted to local time. While the ban is still
 * running they show a notice and stop. Input opens the on-screen keyboard and routes the typed
 * text to the popup function's input callback. Submit closes the popup, and when the stored
 * message is empty it also loads a separate failure popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NChairMessagePopup
{
	using NBase;
	using NGameObject;
	using NGameObject.NResource;
	using NGameProcess.NField.NFunction;
	
	using Logic;
	using Logic.NFeature.NProperty;
	
	using UnityEngine;
	using NFunction.NChat;
	
	using NFunction.NUI;
	using NGameObject.NControl.NChat;
    
	public class Input : NBase.NObject.IHandler
	{
		public Input()
		{
		}
		
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		
		public void OnUp()
		{
			TimeRecordAccount.Stock chatBan	= Logic.Static.Entity.Account.TimeRecord.ChatBan;
			// The ban is in force only while its end time is later than the current server time,
			// so an end time in the past lets the action through.
			if(chatBan.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
			{
				SystemMessage.Notify("ChatBan_Default");
				return;
			}
			
			// Typed text reaches NFunction.ChairMessagePopup.CallbackInput through the keyboard
			// callback, not through this handler.
			NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(NFunction.ChairMessagePopup.CallbackInput), true);
		}
	}
	
	public class Submit : NBase.NObject.IHandler
	{
		public Submit()
		{	
		}	
		
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}	
		
		public void OnUp()
		{
			TimeRecordAccount.Stock chatBan	= Logic.Static.Entity.Account.TimeRecord.ChatBan;
			if(chatBan.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
			{
				SystemMessage.Notify("ChatBan_Default");
				return;
			}
			
			NGameObject.NObject.Field							field	= NGameObject.NObject.Static.Instance.Field;	
			NGameObject.NObject.NField.NControl.ChairMessagePopup	popup	= NGameObject.NObject.Static.Instance.Field.ChairMessagePopup;
			NGameObject.NControl.ChairMessagePopup					control	= NGameObject.NObject.Static.Instance.Field.ChairMessagePopup.Control;	
						
			// The popup is closed in both branches; an empty or null message additionally opens
			// the failure popup after the close.
			if(string.IsNullOrEmpty(popup.message))
			{
				NFunction.ChairMessagePopup.Close();	
				OpenFailPopup();
				return;
			}
			
			NFunction.ChairMessagePopup.Close();
		}		
		
		private void OpenFailPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if(field == null)
				return;
			
			// If a failure popup is already stored on the field, no second one is loaded, so
			// repeated presses create one popup at most.
			if(field.ChairMessageFailPopup != null)
				return;
			
			// The loader's return value is stored on the field right away, and
			// LoadCompleteFailPopupUI runs as the completion callback.
			field.ChairMessageFailPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChairMessageFailPopup>.Load(this.LoadCompleteFailPopupUI);
		}
		
		private void LoadCompleteFailPopupUI(NGameObject.NObject.NField.NControl.ChairMessageFailPopup objectControl)
		{
			NGameObject.NObject.Field			field	= NGameObject.NObject.Static.Instance.Field;	
			
			// The object passed to the callback must be the one stored on the field at load time.
			Swift.Infra.Trace.Assert(objectControl == field.ChairMessageFailPopup);			
			
			objectControl.Control.Enable(true);
			objectControl.Control.OpenFail();
			// Gives the failure popup's submit button its own handler from the
			// NChairMessageFailPopup namespace.
			objectControl.Control.SubmitButton.Handler = new NHandler.NControl.NChairMessageFailPopup.Submit();
		}
	}
}
