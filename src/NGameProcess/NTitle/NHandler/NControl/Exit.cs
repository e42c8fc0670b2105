/*
 * Back-key handler for the title screen. It closes the join popup first; otherwise it leaves the
 * group list through the back button; otherwise it toggles the simple exit popup.
 */
namespace NGameProcess.NTitle.NHandler.NControl
{
	using NBase.NObject;

	/// <summary>
	/// サーバー選択にあるマネコン.
	/// </summary>
	internal class Exit : IHandler
	{
		/// <summary>
		/// 押した.
		/// </summary>
		public void OnDown()
		{
		}

		/// <summary>
		/// 長押し.
		/// </summary>
		public void OnLongDown()
		{
		}

		/// <summary>
		/// ホバリング.
		/// </summary>
		public void OnHover()
		{
		}

		/// <summary>
		/// 離した.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			// The join popup is checked before the group list, so one press acts on only one of
			// them.
			if (control.JoinPopup.gameObject.activeSelf) {
				control.JoinPopup.CloseButton.Handler.OnUp();
			}
			else if (control.gameObject.activeSelf && control.GroupList.gameObject.activeSelf) {
				control.BackButton.Handler.OnUp();
			}
			else {
				// 終了ポップアップが表示されているか.
				if (NGameObject.NObject.Static.Instance.Title.SimpleExitPopup.Control.gameObject.activeSelf) {
					NGameObject.NObject.Static.Instance.Title.SimpleExitPopup.Control.CancelButton.Handler.OnUp();
				} else {
					NGameObject.NObject.Static.Instance.Title.SimpleExitPopup.Control.Enable(true);
				}
			}
		}
	}
}
