namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using NBase.NObject;
	using Logic.NPerform.NLogin;
	using NGameObject.NToy;
	using ClientLogic.NXml;

	/// <summary>
	/// サーバー選択画面の「認証型ゲストログイン」ボタン.
	/// </summary>
	public class AuthLogin : IHandler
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
			// Marks that this login came from the account button, before the facade starts it.
			NGameObject.NObject.Static.Instance.Title.RequestToyLogin = true;
			NGameObject.NToy.Static.Instance.Facade.Login();
		}
	}
}
