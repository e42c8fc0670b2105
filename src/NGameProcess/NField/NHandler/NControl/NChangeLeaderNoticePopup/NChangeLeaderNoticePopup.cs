/*
 * Button handlers for the popup that confirms a guild leader change. Cancel unloads the popup
 * through the UI loader and clears the field's reference to it. Ok first sends a leader-change
 * request for the character number held by the popup, then unloads and clears it in the same way.
 */
namespace NGameProcess.NField.NHandler.NControl.NChangeLeaderNoticePopup
{
	using NBase;
	using NGameObject;
	using NGameObject.NResource;
	using NGameProcess.NField.NFunction;
	
	using Logic;
	
	using UnityEngine;
	
	public class Cancel : NBase.NObject.IHandler
	{
		public Cancel()
		{
		}
		
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup>.Unload(field.ChangeLeaderNoticePopup);
			field.ChangeLeaderNoticePopup = null;
		}
	}
	
	public class Ok : NBase.NObject.IHandler
	{
		public Ok()
		{
		}
		
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		
		public void OnUp()
		{
			// CharNo has to be read before the unload, because the field's reference to the popup
			// is set to null right after.
			ulong charNo = NGameObject.NObject.Static.Instance.Field.ChangeLeaderNoticePopup.CharNo;
			Logic.NPerform.NGame.NGuild.QA_ChangeLeader.Send(charNo);
	
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup>.Unload(field.ChangeLeaderNoticePopup);
			field.ChangeLeaderNoticePopup = null;
		}
	}
}
