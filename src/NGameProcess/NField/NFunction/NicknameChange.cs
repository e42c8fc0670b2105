/*
 * The character rename flow keeps each of its windows as a field of the shared Field object, and
 * null means that window is closed. The windows are the main window (a notice half and a name
 * input half), the confirmation, and the complete and fail popups. Open either loads the main
 * window, attaching its button handlers in LoadComplete, or switches which half of the loaded
 * window shows. CallbackInput stores the typed name, OpenConfirmPopup checks the name and loads
 * the confirmation, and Send passes the confirmation's handle and name to the server. Close
 * unloads the confirmation before the main window; the complete and fail popups are only unloaded
 * here.
 */
namespace NGameProcess.NField.NFunction
{
	using PopupField = NGameObject.NObject.NField.NControl.NickNameChangePopupField;
	using ConfirmPopup = NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeConfirmPopup;
	using CompletePopup = NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeCompletePopup;
	using FailPopup = NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeFailPopup;
	using Handler = NGameProcess.NField.NHandler.NControl.NNicknameChange;

	/// <summary>
	/// Renaming the character with the rename coupon: a notice first, then the new name, then a
	/// confirmation before the coupon is used. Field.NicknameChangePopupField holds the window.
	/// </summary>
	public static class NicknameChange
	{
		/// <summary>
		/// Opens the window at the notice or at the name input, for the coupon with the handle.
		/// </summary>
		public static void Open(ulong itemHandle, PopupField.NickNameChangePopupType popupType)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The handle is kept on the PopupField type, not on a window instance. It therefore
			// outlives a closed window, and OpenNotifyPopup, OpenChangeNickNamePopup and
			// OpenConfirmPopup reuse it.
			PopupField.ItemHandle = itemHandle;
			// An existing window only changes its type. If its control is still loading,
			// LoadComplete shows the stored type later instead.
			if (null != field.NicknameChangePopupField)
			{
				field.NicknameChangePopupField.PopupType = popupType;
				if (null != field.NicknameChangePopupField.Control)
					Show(field.NicknameChangePopupField);
				return;
			}

			// Load returns the object at once and calls LoadComplete once the control is ready.
			// The values set below are what Show reads at that time: the old name is the player's
			// current name, and the new name starts empty.
			field.NicknameChangePopupField = NResource.NUI.Loader<PopupField>.Load(LoadComplete);
			field.NicknameChangePopupField.PopupType = popupType;
			field.NicknameChangePopupField.OldNickName = Logic.Static.Entity.User.Property.Player.CharName;
			field.NicknameChangePopupField.NewNickName = string.Empty;
		}

		private static void LoadComplete(PopupField objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The loaded object must be the one the field still holds.
			Swift.Infra.Trace.Assert(objectControl == field.NicknameChangePopupField);

			NGameObject.NControl.NickNameChangePopupField control = objectControl.Control;
			control.NotifyPopup.UseButton.Handler = new Handler.NotifyUse();
			control.NotifyPopup.CloseButton.Handler = new Handler.NotifyClose();
			control.NotifyPopup.CancelButton.Handler = new Handler.NotifyCancel();
			control.ChangePopup.ConfirmButton.Handler = new Handler.Confirm();
			control.ChangePopup.CancelButton.Handler = new Handler.Cancel();
			control.ChangePopup.InputButton.Handler = new Handler.Input();
			control.ChangePopup.NotifyButton.Handler = new Handler.Notify();
			control.Enable(true);
			Show(objectControl);
		}

		private static void Show(PopupField objectControl)
		{
			// Only the Notify type shows the notice half; every other type shows the input half,
			// along with whatever name has been typed so far.
			bool notify = PopupField.NickNameChangePopupType.Notify == objectControl.PopupType;
			objectControl.Control.NotifyPopup.gameObject.SetActive(notify);
			objectControl.Control.ChangePopup.gameObject.SetActive(false == notify);
			objectControl.Control.ChangePopup.NickNameText.SetText(objectControl.NewNickName, false);
		}

		public static void OpenNotifyPopup()
		{
			Open(PopupField.ItemHandle, PopupField.NickNameChangePopupType.Notify);
		}

		public static void CloseNotifyPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.NicknameChangePopupField && null != field.NicknameChangePopupField.Control)
				field.NicknameChangePopupField.Control.NotifyPopup.gameObject.SetActive(false);
		}

		public static void OpenChangeNickNamePopup()
		{
			Open(PopupField.ItemHandle, PopupField.NickNameChangePopupType.ChangePopup);
		}

		public static void CloseChangeNickNamePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.NicknameChangePopupField && null != field.NicknameChangePopupField.Control)
				field.NicknameChangePopupField.Control.ChangePopup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The keyboard's text is the new name.
		/// </summary>
		public static void CallbackInput(string text, bool isInputEnd)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Text that arrives with no window is dropped. When the control has not loaded yet,
			// the name is still stored, and Show draws it later.
			if (null == field.NicknameChangePopupField)
				return;

			field.NicknameChangePopupField.NewNickName = text;
			if (null != field.NicknameChangePopupField.Control)
				field.NicknameChangePopupField.Control.ChangePopup.NickNameText.SetText(text, false);
		}

		/// <summary>
		/// A new name that passes the character name rules is shown for confirmation beside the
		/// old one; otherwise the player is told why not.
		/// </summary>
		public static void OpenConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The method also returns while a confirmation is already open, so a second press does
			// not load another one.
			if (null == field.NicknameChangePopupField || null != field.NicknameChangeConfirmPopup)
				return;

			string nickName = field.NicknameChangePopupField.NewNickName;
			if (string.IsNullOrEmpty(nickName))
			{
				NUI.SystemMessage.Notify("CharacterCreate_EmptyNickName");
				return;
			}
			// The length is counted in characters against the configured bounds; for example, with
			// a minimum of 2 and a maximum of 6, names of length 1 or 7 are refused. The blacklist
			// check receives the lower-cased name, and a false result refuses it.
			if (Logic.NConfig.Static.NLogic.Lobby.MinCharacterNameLength > nickName.Length
				|| Logic.NConfig.Static.NLogic.Lobby.MaxCharacterNameLength < nickName.Length
				|| false == ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance.Vocabulary.CheckBlackList(nickName.ToLower()))
			{
				NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
				return;
			}
			// The last check applies the name pattern, after the message for empty and refused
			// names has had its chance.
			if (false == NBase.NObject.Static.Instance.Regular.IsNameRegular(nickName))
			{
				NUI.SystemMessage.Notify("NickName_Create_NotRegular");
				return;
			}

			// The confirmation copies the old name, the new name and the handle at this moment, so
			// typing afterwards does not change what Send passes.
			field.NicknameChangeConfirmPopup = NResource.NUI.Loader<ConfirmPopup>.Load(LoadCompleteConfirmPopup);
			field.NicknameChangeConfirmPopup.OldNickname = field.NicknameChangePopupField.OldNickName;
			field.NicknameChangeConfirmPopup.NewNickname = nickName;
			field.NicknameChangeConfirmPopup.ItemHandle = PopupField.ItemHandle;
		}

		private static void LoadCompleteConfirmPopup(ConfirmPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.NicknameChangeConfirmPopup);

			var control = objectControl.Control;
			control.OldNickname.SetText(objectControl.OldNickname, false);
			control.NewNickname.SetText(objectControl.NewNickname, false);
			control.ConfirmButton.Handler = new Handler.NConfirm.Confirm();
			control.CancelButton.Handler = new Handler.NConfirm.Cancel();
			control.Enable(true);
		}

		/// <summary>
		/// Uses the coupon for the confirmed name; the server's answer follows.
		/// </summary>
		public static void Send()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.NicknameChangeConfirmPopup)
				return;

			// The handle and name come from the confirmation, not from the input window.
			Logic.NPerform.NGame.NItem.QA_NicknameChange.Send(field.NicknameChangeConfirmPopup.ItemHandle, field.NicknameChangeConfirmPopup.NewNickname);
		}

		public static void CloseConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.NicknameChangeConfirmPopup)
				return;

			NResource.NUI.Loader<ConfirmPopup>.Unload(field.NicknameChangeConfirmPopup);
			// Clearing the field lets the next OpenConfirmPopup load a fresh confirmation.
			field.NicknameChangeConfirmPopup = null;
		}

		public static void CloseCompletePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.NicknameChangeCompletePopup)
				return;

			NResource.NUI.Loader<CompletePopup>.Unload(field.NicknameChangeCompletePopup);
			field.NicknameChangeCompletePopup = null;
		}

		public static void CloseFailPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.NicknameChangeFailPopup)
				return;

			NResource.NUI.Loader<FailPopup>.Unload(field.NicknameChangeFailPopup);
			field.NicknameChangeFailPopup = null;
		}

		/// <summary>
		/// Closes the window and its confirmation.
		/// </summary>
		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The confirmation is closed first and is unloaded even when the main window is
			// already gone.
			CloseConfirmPopup();
			if (null == field.NicknameChangePopupField)
				return;

			NResource.NUI.Loader<PopupField>.Unload(field.NicknameChangePopupField);
			field.NicknameChangePopupField = null;
		}
	}
}
