namespace NGameProcess.NTitle.NHandler.NControl.NWifiWarningPopup
{
	using NBase.NObject;

	/// <summary>
	/// ネットワーク警告ポップアップの確認ボタン.
	/// </summary>
	public class Ok : IHandler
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
		/// 離した: answers OK, for which the waiting download or title state goes on.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NObject.Static.Instance.Title.WifiWarningPopup.Result = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.OK;
		}
	}
}
