/*
 * Shows title-screen system messages through the SystemMsg control, taking the text from the
 * Language table and the prefix icon and colour from message-type data. ServerFailMessage turns a
 * server error code into a table key. Notify(string) uses a system message code as both the table
 * key and the language key, and Notify(string, type) sends text the caller built with a given
 * type.
 */
namespace NGameProcess.NTitle.NFunction
{
	using System.Collections.Generic;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using ClientLogic.Table.NFlyweight.NMessage;
	using NGameObject.NControl;
	using Swift.Infra.NFlyweight;
	using UIBase.NComponent;
	using UnityEngine;

	/// <summary>
	/// システムメッセージ関連のページ周りを制御する.
	///
	/// <remarks>
	/// テーブルデータを汎用的に使えるように.
	/// </remarks>
	/// </summary>
	public static class SystemMessage
	{
		/// <summary>
		/// 失敗通知を受け取った際のテーブル情報を元にメッセージを表示するメソッド.
		///
		/// <remarks>
		/// 1.テーブルに存在しないメッセージを受けた場合も表示するので.
		/// 2.新規メッセージの構築を容易にするため.
		/// </remarks>
		/// </summary>
		/// <param name="errorCode">サーバーから送信されたエラーコード.</param>
		/// <param name="packetCode">プロトコルコード.</param>
		public static void ServerFailMessage(uint errorCode, uint packetCode = 0)
		{
			// サーバー失敗通知情報を取り出す.
			Dictionary<string, FailType.Flyweight> failMessageDictionary =
				FailType.Static.Instance.ServerContainer;

			// エラー用メッセージを取得.
			string messageKey = string.Format("0x{0}", errorCode.ToString("X8"));
			// Error codes become keys made of 0x plus eight upper-case hex digits; for example, 26
			// gives 0x0000001A. The same key is used for both the fail-type table and the language
			// table.
			Language.BinaryFlyweight languageInfo = Language.Static.Instance.Container.SearchCode(messageKey);
			// Codes with no language entry are still shown, as the packet and error codes in hex,
			// in red and without an icon. For example, the text is 0x00000000 / 0x0000001A when
			// packetCode is left at 0.
			if (languageInfo == null) {
				// テーブルに登録されていないメッセージ.
				string message = string.Format("0x{0} / 0x{1}", packetCode.ToString("X8"), errorCode.ToString("X8"));

				// システムメッセージ表示.
				NGameObject.NObject.Static.Instance.Title.SystemMsg.Control.Notify(
					string.Empty, message, Color.red);

				return;
			}

			// A language entry without a fail-type entry falls back to red text and no icon.
			string prefixIcon = string.Empty;
			Color textColor = Color.red;
			
			// テーブルに登録されている情報.
			FailType.Flyweight failTypeFlyweight;
			if (failMessageDictionary.TryGetValue(messageKey, out failTypeFlyweight) == true) {
				prefixIcon = failTypeFlyweight.MessageType.Flyweight.PrefixIcon.Value;
				textColor = failTypeFlyweight.MessageType.Flyweight.Color.Value;
			}

			// 返却メッセージを取得.
			string message_ = Language.Static.Instance.GetMessage(messageKey);

			// システムメッセージ表示.
			NGameObject.NObject.Static.Instance.Title.SystemMsg.Control.Notify(
				prefixIcon, message_, textColor);
		}

		/// <summary>
		/// テーブルのメッセージをシステムメッセージに通知するメソッド.
		/// </summary>
		/// <param name="systemMessageCode">システムメッセージコード.</param>
		public static void Notify(string systemMessageCode)
		{
			Container<ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight> container =
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container;

			// テーブル情報検索.
			ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight targetFlyweight =
				container.Search(systemMessageCode) as ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight;
			// A code missing from the SystemMessage table is dropped silently, and nothing is
			// shown.
			if (targetFlyweight == null) {
				return;
			}

			NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;

			// メッセージ取得.
			string message = Language.Static.Instance.GetMessage(systemMessageCode);
			Color color = targetFlyweight.MessageType.Flyweight.Color.Value;

			// システムメッセージ通知.
			title.SystemMsg.Control.Notify(targetFlyweight.MessageType.Flyweight.PrefixIcon.Value, message, color);
		}

		/// <summary>
		/// メッセージを直接生成して通知するメソッド.
		///
		/// <remarks>
		/// テーブルコードを使わない動的に構築するメッセージを送る場合のみ使用.
		/// </remarks>
		/// </summary>
		/// <param name="text">メッセージ.</param>
		/// <param name="type">メッセージ種別.</param>
		public static void Notify(string text, MessageType.Flyweight type)
		{
			NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;

			// The type must not be null, since its colour and icon are read directly.
			Color color = type.Color.Value;

			// システムメッセージ通知.
			title.SystemMsg.Control.Notify(type.PrefixIcon.Value, text, color);
		}
	}
}
