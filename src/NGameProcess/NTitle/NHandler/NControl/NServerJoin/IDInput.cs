namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using NBase.NObject;
	using UIBase.NComponent;

	/// <summary>
	/// サーバー選択のゲスト入力ボタン.
	/// </summary>
	public class IDInput : IHandler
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
			// ゲストログインポップアップを開く.
			NGameProcess.NTitle.NFunction.ServerJoin.ShowLoginDialog();
		}
	}
}
