namespace NGameProcess.NLobby.NFunction
{
	using System;
	using UnityEngine;
	using NControl = NGameProcess.NLobby.NHandler.NControl;

	/// <summary>
	/// The lobby's character popups (slot purchase, deletion, cancelling a deletion, nickname
	/// notices): one control, and one sub-popup of it shown at a time.
	/// </summary>
	public static class LobbyPopup
	{
		private static NGameObject.NControl.LobbyPopup Control
		{
			get { return NGameObject.NObject.Static.Instance.Lobby.LobbyPopup.Control; }
		}

		/// <summary>
		/// Binds the buttons to their handlers and starts with every popup hidden.
		/// </summary>
		public static void Initialize()
		{
			NGameObject.NControl.LobbyPopup control = Control;

			foreach (UIBase.NComponent.CUIButton button in control.CloseButtonArray) {
				button.Handler = new NControl.NLobbyPopup.Close();
			}
			for (int order = 0; order < control.DeleteButtonArray.Length; ++order) {
				control.DeleteButtonArray[order].Handler = new NControl.NLobbyPopup.DeleteCharacterOrder(order);
			}
			control.DeleteCharacterButton.Handler = new NControl.NLobbyPopup.DeleteCharacter();
			control.BuySlotButton.Handler = new NControl.NLobbyPopup.BuySlot();
			control.BuyCashButton.Handler = new NControl.NCharacterSelect.BuyCash();
			control.NicknameInputButton.Handler = new NControl.NLobbyPopup.DeleteCharacterNicknameInput();
			control.NicknameConfirmButton.Handler = new NControl.NLobbyPopup.ConfirmDeleteNickname();
			control.CancelDeleteButton.Handler = new NControl.NLobbyPopup.CancelDeleteCharacter();

			Close();
		}

		private static void Clear()
		{
			NGameObject.NControl.LobbyPopup control = Control;

			control.SlotFullPopup.SetActive(false);
			control.DeleteAskPopup.SetActive(false);
			control.DeleteCharacterPopup.SetActive(false);
			control.NewDeleteCharacterPopup.SetActive(false);
			control.DeleteWaitPopup.SetActive(false);
			control.ExistNickPopup.SetActive(false);
			control.WrongNickPopup.SetActive(false);
			control.SlangNickPopup.SetActive(false);
			control.BuySlotPopup.SetActive(false);
			control.BuyCashPopup.SetActive(false);
			control.CancelDeletePopup.SetActive(false);
		}

		public static void Close()
		{
			Clear();
			Control.Disable();
		}

		private static void Open(GameObject popup)
		{
			Clear();
			Control.Enable(true);
			popup.SetActive(true);
		}

		public static void OpenSlotFullPopup()
		{
			Open(Control.SlotFullPopup);
		}

		public static void OpenBuySlotPopup()
		{
			Control.SlotCostText.SetText(Logic.NConfig.Static.NService.Cost.Slot, false);
			Open(Control.BuySlotPopup);
		}

		public static void OpenBuyCashPopup()
		{
			Open(Control.BuyCashPopup);
		}

		public static void OpenExistNickPopup()
		{
			Open(Control.ExistNickPopup);
		}

		public static void OpenWrongNickPopup()
		{
			Open(Control.WrongNickPopup);
		}

		/// <summary>
		/// Shown while the character is too new to delete; Updater.LateUpdate counts the rest down.
		/// </summary>
		public static void OpenDeleteWaitPopup()
		{
			Open(Control.DeleteWaitPopup);
		}

		/// <summary>
		/// Starts a deletion: every order button is reset, and the nickname must be typed again.
		/// </summary>
		public static void OpenDeleteCharacterPopup(long charNo)
		{
			NGameObject.NControl.LobbyPopup control = Control;

			control.DeleteOrderList.Clear();
			foreach (UIBase.NComponent.CUIButton button in control.DeleteButtonArray) {
				control.DeleteOrderList.Add(false);
				button.Basic.SetActive(true);
				button.Active.SetActive(false);
			}
			control.NicknameText.SetText(string.Empty, false);
			Open(control.DeleteCharacterPopup);
		}

		public static void OpenDeleteAskPopup()
		{
			Open(Control.DeleteAskPopup);
		}

		/// <summary>
		/// For a character waiting to be deleted: shows the time left until leaveTime (server time,
		/// 0 once passed), in days, hours and minutes.
		/// </summary>
		public static void OpenCancelDeletePopup(DateTime leaveTime)
		{
			TimeSpan remain = leaveTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
			if (remain < TimeSpan.Zero) {
				remain = TimeSpan.Zero;
			}
			Control.DeleteRemainTimeText.SetText(string.Format("{0:00}:{1:00}:{2:00}", remain.Days, remain.Hours, remain.Minutes), false);
			Open(Control.CancelDeletePopup);
		}

		/// <summary>
		/// Opens the keyboard for the nickname that confirms a deletion; the text shows what is typed.
		/// </summary>
		public static void OpenNickNameInput()
		{
			NGameProcess.NStatic.Keyboard.Open(CallbackNickNameInput, Control.NicknameText.Label.text, true);
		}

		private static void CallbackNickNameInput(string text, bool isEnd)
		{
			Control.NicknameText.SetText(text.Trim(), false);
		}
	}
}
