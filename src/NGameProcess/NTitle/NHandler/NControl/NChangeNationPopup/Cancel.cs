namespace NGameProcess.NTitle.NHandler.NControl.NChangeNationPopup
{
    using NBase.NObject;

	/// <summary>
	/// 国変更ポップアップのキャンセルボタン.
	/// </summary>
	public class Cancel : IHandler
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
			// ポップアップを削除する.
			NGameObject.NObject.Static.Instance.Title.ChangeNationPopup.Control.Disable();

			// UIを戻す.
			if (NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginGroup.activeInHierarchy == false) {
				// The group list is restored only when the login group is not showing, which means
				// the user was on server selection.
				NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.GroupList.gameObject.SetActive(true);
			}
		}
	}
}
