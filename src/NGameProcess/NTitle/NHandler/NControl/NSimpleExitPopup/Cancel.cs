namespace NGameProcess.NTitle.NHandler.NControl.NSimpleExitPopup
{
	using NBase.NObject;

	/// <summary>
	/// 終了ポップアップのキャンセルボタン.
	/// </summary>
	public class Cancel : IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		/// <summary>
		/// 離した: closes the exit popup and stays on the title.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NObject.Static.Instance.Title.SimpleExitPopup.Control.Disable();
		}
	}
}
