/*
 * Shows one friend-follow result popup at a time. Open loads it into the field's
 * FriendFollowResult slot and stores the error code. The load callback then enables the control,
 * attaches the confirm handler and opens it with that code. Close unloads the popup and clears the
 * slot.
 */
using UnityEngine;
using NGameObject.NControl;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NFriendFollowResult;

namespace NGameObject.NObject.NField.NControl
{
	public class FriendFollowResult : AObjectControl
	{
		public uint errorCode;

		public NGameObject.NControl.FriendFollowResult Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.FriendFollowResult;
			}
		}

		public static void Open(uint errorCode)
		{
			Field field = Static.Instance.Field;
			// An Open call while a popup is loaded is ignored, and its error code is dropped.
			if (field.FriendFollowResult != null)
			{
				return;
			}

			field.FriendFollowResult = Loader<FriendFollowResult>.Load(LoadComplete);
			field.FriendFollowResult.errorCode = errorCode;
		}

		private static void LoadComplete(FriendFollowResult objectControl)
		{
			Field field = Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.FriendFollowResult);

			NGameObject.NControl.FriendFollowResult control = field.FriendFollowResult.Control;
			control.Enable(true);
			control.BtnConfirm.Handler = new BtnConfirm();
			control.Open(field.FriendFollowResult.errorCode);
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			// Calling Close when nothing is loaded does nothing.
			if (field.FriendFollowResult == null)
			{
				return;
			}

			Loader<FriendFollowResult>.Unload(field.FriendFollowResult);
			field.FriendFollowResult = null;
		}
	}
}
