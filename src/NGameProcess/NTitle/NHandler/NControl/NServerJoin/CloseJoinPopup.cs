namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using NBase.NObject;

	/// <summary>
	/// サーバー選択の参加ポップアップを閉じるためのクリックハンドラ.
	/// </summary>
	public class CloseJoinPopup : IHandler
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
			control.JoinPopup.gameObject.SetActive(false);
		}
	}
}
