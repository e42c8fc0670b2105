/*
 * Away button on the server-select screen. In develop mode it sends an away for the selected
 * channel; otherwise it sends one for the selected group after a capacity check, and it locks the
 * refresh button before each send. GstarAway instead picks the channel whose index is saved under
 * GstarChannel.
 */
namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using ClientLogic.NXml;
	using Logic.NFeature;
	using NBase.NObject;
	using NGameObject.NObject;
	using NGameObject.NTapjoy;
	using UnityEngine;
	using Logic.NPerform.NLogin;
	using Logic.NPerform;

	/// <summary>
	/// サーバー選択のアウェイボタン.
	/// </summary>
	public class Away : IHandler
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
			// UIの状況確認.
			NGameObject.NControl.ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			// Presses are ignored while the group list is hidden, for example while the away-fail
			// popup is shown.
			if (control.GroupList.gameObject.activeInHierarchy == false) {
				return;
			}

			// 開発用.
			if (Config.DevelopAway == true) {
                // チャンネル情報を検索.
                Logic.NFeature.GameServer.Channel channel = control.ChannelList.SelectChannel;
                // Without a selected channel, nothing is sent and the refresh button stays
                // unlocked.
                if (channel == null) {
                    return;
                }

	            // サーバー更新ボタンを使用不可に設定する.
	            NGameObject.NObject.Static.Instance.Title.ServerRefresh.Lock();

                // チャンネルを選択している場合は、そちらのアウェイ情報を送信.
                CN_AwayDevelop.Send(channel.InfraIndex);
            }
            else {
                // 本番用.
				// グループ情報を検索.
				Logic.NFeature.GameServer.Group group = control.GroupList.SelectGroup;
				if (group == null) {
					return;
				}

				// 過密状態の場合.
				if (group.Connection >= group.MaxConnection) {
					NGameProcess.NTitle.NFunction.TitlePopup.OpenAwayFailPopup();
					return;
				}

				// サーバー更新ボタンを使用不可に設定する.
				NGameObject.NObject.Static.Instance.Title.ServerRefresh.Lock();
				// グループを選択している場合は、そちらのアウェイ情報を送信.
				QA_Away.Send(group.Index);
				
				// 行動ログ.
				UserFunnel.TrackEvent(UserFunnel.SERVER_JOIN);
            }
        }

        /// <summary>
        /// GSTAR&KAYAのアウェイ.
        /// </summary>
        private void GstarAway()
        {
			// チャンネルを指定している場合.
			string targetChannel = UnityEngine.PlayerPrefs.GetString("GstarChannel");
			if (string.IsNullOrEmpty(targetChannel) == true) {
				return;
			}
 
			int targetChannelIndex;
			// The saved value must parse as an integer. It is matched against ChannelIndex in the
			// selected group, while the away is sent with that channel's InfraIndex.
			if (int.TryParse(targetChannel, out targetChannelIndex) == false) {
				return;
			}

			// 選択しているグループから探し出す.
			Logic.NFeature.GameServer.Group group = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.GroupList.SelectGroup;
			if (group == null) {
				return;
			}

			foreach (Logic.NFeature.GameServer.Channel targetChannelData in group.ChannelTree.Values) {
				if (targetChannelData.ChannelIndex != targetChannelIndex) {
					continue;
				}

	            // サーバー更新ボタンを使用不可に設定する.
	            NGameObject.NObject.Static.Instance.Title.ServerRefresh.Lock();
				
				// チャンネルが存在する場合、アウェイ.
				CN_AwayDevelop.Send(targetChannelData.InfraIndex);
				// Returning here skips the not-found alert below, which is shown only when no
				// channel matched.
				return;
			}


			// 送信に失敗.
			NGameObject.NObject.Static.Instance.Title.SystemMsg.Control.Notify("Alert", "채널 정보를 찾을 수 없습니다.", UnityEngine.Color.red);
		}
	}
}
