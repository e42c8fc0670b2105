namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using Logic.NPerform;
	using NBase.NObject;

	/// <summary>
	/// サーバー選択画面のバックボタン.
	/// </summary>
	public class Back : IHandler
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
			// 接続を切断する.
			Disconnect disconnect = new Disconnect();
			// Dropping the connection is what returns the player from server selection.
			disconnect.Execute();
		}
	}
}
