namespace NGameProcess.NTitle.NHandler.NControl.NChangeNationPopup
{
    using ClientLogic.NXml;
	using NBase.NObject;
	using UnityEngine;

	/// <summary>
	/// 国変更ポップアップの確認ボタン.
	/// </summary>
	public class Confirm : IHandler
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
			string nationCode = NGameObject.NObject.Static.Instance.Title.ChangeNationPopup.Control.NationCode;

			// 国の存在チェック.
			if (Config.DicServerURL.ContainsKey(nationCode) == false) {
				// Unknown nation codes are ignored, and the popup stays open.
				return;
			}

			// リソースパッチが完了していない.
			NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch = false;

			// ポップアップを削除する.
			NGameObject.NObject.Static.Instance.Title.ChangeNationPopup.Control.Disable();

			// 選択した国のダウンロード場所を保持.
			PlayerPrefs.SetString("Nation", nationCode);

			// アプリケーションを終了する.
			// 次起動する際に再度、ダウンロードを行う.
			Application.Quit();
		}
	}
}
