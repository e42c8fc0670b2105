/*
 * Controls the title-screen popup container. Clear hides the exit, login-wait and away-fail
 * popups, and each opener calls it first so that only one of them shows. Close also disables the
 * container. The wait popup's count and time texts are refreshed by separate calls.
 */
namespace NGameProcess.NTitle.NFunction
{
	using System.Text;
	using ClientLogic.Table.NFlyweight.NLanguage;

	/// <summary>
	/// スタータイトル画面のポップアップ制御を行う.
	/// </summary>
	public static class TitlePopup
	{
		/// <summary>
		/// ポップアップを一通りにクリアする.
		/// </summary>
		private static void Clear()
		{
			NGameObject.NControl.TitlePopup control = NGameObject.NObject.Static.Instance.Title.TitlePopup.Control;
			// ここに全ポップアップのDisableを呼ぶ.
			control.ExitPopup.SetActive(false);
			control.LoginWaitPopup.SetActive(false);
			control.AwayFailPopup.SetActive(false);
		}

		/// <summary>
		/// ポップアップを閉じる.
		/// </summary>
		public static void Close()
		{
			Clear();
			NGameObject.NObject.Static.Instance.Title.TitlePopup.Control.Disable();
		}

		/// <summary>
		/// ログインポップアップを開く.
		/// </summary>
		public static void OpenLoginWaitPopup()
		{
			Clear();
			NGameObject.NControl.TitlePopup control = NGameObject.NObject.Static.Instance.Title.TitlePopup.Control;
			if (control.IsEnabled() == false) {
				control.Enable(false);
			}

			// ポップアップ表示.
			control.LoginWaitPopup.SetActive(true);
		}

		/// <summary>
		/// サーバーアウェイに失敗した場合.
		/// </summary>
		public static void OpenAwayFailPopup()
		{
			NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
			// The group list is hidden before the failure popup opens, so the server grid is not
			// visible with it.
			title.ServerJoin.Control.GroupList.gameObject.SetActive(false);

			Clear();
			NGameObject.NControl.TitlePopup control = NGameObject.NObject.Static.Instance.Title.TitlePopup.Control;
			if (control.IsEnabled() == false) {
				control.Enable(true);
			}

			// ポップアップ表示.
			control.AwayFailPopup.SetActive(true);
		}

		/// <summary>
		/// ログイン待機人数の表示を更新する.
		/// </summary>
		/// <param name="waitCount">待機人数.</param>
		public static void RefreshWaitCount(uint waitCount)
		{
			NGameObject.NControl.TitlePopup control = NGameObject.NObject.Static.Instance.Title.TitlePopup.Control;

			// 待機人数を表示.
			control.WaitCountText.SetText(waitCount.ToString(), false);
		}

		/// <summary>
		/// ログイン待機時間の表示を更新する.
		/// </summary>
		/// <param name="waitCount">待機人数.</param>
		/// <param name="diffCount">待機変動人数(1分あたり).</param>
		/// <param name="diffSeconds">単位時間.</param>
		public static void RefreshWaitTime(uint waitCount, uint diffCount, double diffSeconds)
		{
			NGameObject.NControl.TitlePopup control = NGameObject.NObject.Static.Instance.Title.TitlePopup.Control;
			System.Text.StringBuilder line = new System.Text.StringBuilder();

			// A zero change rate means no estimate, so the unknown-time message is shown instead
			// of a figure.
			if (diffCount == 0) {
				line.Append(Language.Static.Instance.GetMessage("UIServerJoin_LoginWaitTimeUnknown"));
			}
			else {
				// diffSeconds is split into whole minutes and leftover seconds; for example, 125.7
				// gives 2 and 5. Each part is appended only when it is above zero, so a value
				// below one second leaves the text empty.
				int minute = (int)(diffSeconds / 60.0);
				int second = (int)(diffSeconds % 60.0);

				if (0 < minute) {
					line.Append(minute);
					line.Append(Language.Static.Instance.GetMessage("UIServerJoin_LoginWaitTimeMinute"));
				}

				if (0 < second) {
					line.Append(second);
					line.Append(Language.Static.Instance.GetMessage("UIServerJoin_LoginWaitTimeSecond"));
				}
			}

			// ログイン予定時刻表示.
			control.WaitTimeText.SetText(line.ToString(), false);
		}
	}
}
