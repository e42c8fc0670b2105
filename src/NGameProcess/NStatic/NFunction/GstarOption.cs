/*
 * Drives a panel of option pages. Initialize attaches a handler object to each button, hides every
 * page and stores the control in a shared static instance. Every other method reads the control
 * back from there, so Initialize must run first. The Open methods enable the control if needed,
 * show exactly one of the four pages (menu, connect, password, game) and fill in its texts.
 * Password entry goes through the on-screen keyboard, whose callback shows the typed text and,
 * when input finishes, closes the keyboard and moves to the menu page.
 */
namespace NGameProcess.NStatic.NFunction
{
	public static class GstarOption
	{
		/// <summary>
		/// Holds the password label's starting text, recorded by Initialize and shown again
		/// whenever the input is cleared.
		/// </summary>
		public static string defaultPasswordText = string.Empty;
		
		public static void Initialize(NGameObject.NControl.GstarOption control)
		{
			// Each close button gets its own handler instance of the same type.
			foreach (UIBase.NComponent.CUIButton closeButton in control.CloseButtons)
			{
				closeButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.Close();
			}
			control.PasswordButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.SelectPassword();
			control.ConnectSetButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.SelectConnectSet();
			control.GameSetButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.SelectGameSet();
			control.NationLeftButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.NationLeft();
			control.NationRightButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.NationRight();
			control.ChannelLeftButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ChannelLeft();
			control.ChannelRightButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ChannelRight();
			control.ConnectConfirmButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ConnectConfirm();
			control.ZakumActiveLeftButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ZakumActiveLeft();
			control.ZakumActiveRightButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ZakumActiveRight();
			control.ZakumTimeoutLeftButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ZakumTimeoutLeft();
			control.ZakumTimeoutRightButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.ZakumTimeoutRight();
			control.ZakumConfirmButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.GameConfirm();
			control.KickAllClientButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGstarOption.KickAll();
			// All pages start hidden; the control itself stays enabled here.
			control.MenuSet.SetActive(false);
			control.ConnectSet.SetActive(false);
			control.PasswordSet.SetActive(false);
			control.GameSet.SetActive(false);
			// Only the first Initialize records the label text, so a later call made after the
			// label has changed keeps the original placeholder.
			if (string.IsNullOrEmpty(defaultPasswordText))
			{
				defaultPasswordText = control.PasswordText.Label.text;
			}
			// The control is stored only after its handlers and pages are set up.
			NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control = control;
		}
		
		public static void Close()
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			control.MenuSet.SetActive(false);
			control.ConnectSet.SetActive(false);
			control.PasswordSet.SetActive(false);
			control.GameSet.SetActive(false);
			// Pages are hidden before the control is disabled, so the next Enable shows no page
			// until an Open method picks one.
			control.Disable();
		}
		
		public static void OpenConnectSet()
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			if (!control.IsEnabled())
			{
				control.Enable(true);
			}
			control.PasswordSet.SetActive(false);
			control.MenuSet.SetActive(false);
			control.ConnectSet.SetActive(true);
			control.GameSet.SetActive(false);
			// PlayerPrefs.GetString returns an empty string for a missing key, so an unset nation
			// or channel shows a blank label.
			string nation = UnityEngine.PlayerPrefs.GetString("Nation");
			control.NationText.SetText(nation, false);
			string channel = UnityEngine.PlayerPrefs.GetString("GstarChannel");
			control.ChannelText.SetText(channel, false);
		}
		
		public static void OpenGameSet(int zakumActiveTime, int zakumTimeout)
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			if (!control.IsEnabled())
			{
				control.Enable(true);
			}
			control.PasswordSet.SetActive(false);
			control.MenuSet.SetActive(false);
			control.ConnectSet.SetActive(false);
			control.GameSet.SetActive(true);
			control.ZakumActiveText.SetText(zakumActiveTime.ToString(), false);
			control.ZakumTimeoutText.SetText(zakumTimeout.ToString(), false);
			// Example: an active time of 30 and a timeout of 15 show a total of 45.
			int t = zakumActiveTime + zakumTimeout;
			control.TotalPlayTimeText.SetText(t.ToString(), false);
		}
		
		public static void OpenMenuSet()
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			if (!control.IsEnabled())
			{
				control.Enable(true);
			}
			control.PasswordSet.SetActive(false);
			control.MenuSet.SetActive(true);
			control.ConnectSet.SetActive(false);
			control.GameSet.SetActive(false);
		}
		
		public static void OpenPasswordSet()
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			if (!control.IsEnabled())
			{
				control.Enable(true);
			}
			control.PasswordSet.SetActive(true);
			control.MenuSet.SetActive(false);
			control.ConnectSet.SetActive(false);
			control.GameSet.SetActive(false);
			// The label is cleared before the keyboard opens, so typing starts from an empty
			// field.
			control.PasswordText.SetText(string.Empty, false);
			NGameProcess.NStatic.Keyboard.Open(CallbackInput, true);
		}
		
		public static bool CheckPassword()
		{
			return true;
		}
		
		public static void CallbackInput(string text, bool isEnd)
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			// Empty text or a lone backspace restores the placeholder whatever isEnd is, so
			// finishing with empty input leaves the keyboard open.
			if (string.IsNullOrEmpty(text) || "\b" == text)
			{
				control.PasswordText.SetText(defaultPasswordText, false);
			}
			else if (!isEnd)
			{
				// While typing is unfinished, the current text is copied into the label as it is.
				control.PasswordText.SetText(text, false);
			}
			else
			{
				// The keyboard closes before the page changes; the other branch clears the label
				// and reopens the keyboard for another attempt.
				NGameProcess.NStatic.Keyboard.Close();
				if (CheckPassword())
				{
					GstarOption.OpenMenuSet();
				}
				else
				{
					control.PasswordText.SetText(string.Empty, false);
					NGameProcess.NStatic.Keyboard.Open(CallbackInput, true);
				}
			}
		}
		
		public static void RefreshTotalPlayTime()
		{
			NGameObject.NControl.GstarOption control = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;
			int zakumActiveTime;
			// If either label does not parse as an int (for example empty or "abc"), the total
			// stays unchanged; "20" and "10" give "30".
			if (!int.TryParse(control.ZakumActiveText.Label.text, out zakumActiveTime))
			{
				return;
			}
			int zakumTimeout;
			if (!int.TryParse(control.ZakumTimeoutText.Label.text, out zakumTimeout))
			{
				return;
			}
			int t = zakumActiveTime + zakumTimeout;
			control.TotalPlayTimeText.SetText(t.ToString(), false);
		}
	}
}
