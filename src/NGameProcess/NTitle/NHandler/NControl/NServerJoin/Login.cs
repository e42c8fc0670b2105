namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using NBase.NObject;

	/// <summary>
	/// タイトル画面のログインボタン.
	/// </summary>
	public class Login : IHandler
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
		/// 離した: logs in with the account that Toy signed in (or the ID typed into the login
		/// dialog, which CallbackIDInput gives the facade).
		/// </summary>
		public void OnUp()
		{
			NGameObject.NToy.Facade facade = NGameObject.NToy.Static.Instance.Facade;
			NGameProcess.NTitle.NFunction.ServerJoin.IDLogin(facade.NpaCode, facade.Npsn, facade.Token);
		}
	}
}
