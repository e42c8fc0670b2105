/*
 * Drives the server-select page of the title screen through the shared ServerJoin2 control.
 * Initialize resets the page and settles the stored nation. The IDLogin overloads check the
 * protocol state and the ID, then send a login to the address that the version data names.
 * InitializeServerList fills a recommended slot and a two-column grid of groups, and it settles
 * GroupList.SelectGroup before it calls RefreshChannelList, which in develop mode lists that
 * group's live channels and keeps ChannelList.SelectChannel. ShowLoginDialog opens the keyboard
 * with CallbackIDInput, which stores the typed ID as the shared LoginID and updates the guest
 * account with it.
 */
namespace NGameProcess.NTitle.NFunction
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using ClientLogic;
	using ClientLogic.NXml;
	using Logic;
	using Logic.NFeature;
	using NBase;
	using NGameObject.NControl;
	using NGameProcess.NStatic.NFunction;
	using NGameProcess;
	using UIBase.NComponent;

	/// <summary>
	/// スタータイトル画面のページ制御を行う.
	/// </summary>
	public static class ServerJoin
	{
		/// <summary>
		/// 初期状態にする.
		/// </summary>
		public static void Initialize()
		{
			// Every dialog, list and popup starts hidden and the exit button disabled;
			// InitializeServerList and RefreshChannelList show the group and channel lists later.
			ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;

			control.VersionLabel.SetText(Config.Version, false);
			control.LoginDialog.gameObject.SetActive(false);
			control.GroupList.gameObject.SetActive(false);
			control.ChannelList.gameObject.SetActive(false);
			control.ExitButton.Disable();
			control.JoinPopup.gameObject.SetActive(false);

			// The saved nation must be a key of DicServerURL. If it is not, the code falls back to
			// DefaultNationCode and then to the first key, and it writes the choice back so later
			// reads agree. Example: a saved code that is no longer in the dictionary is replaced
			// by the default when the default is present.
			string nation = UnityEngine.PlayerPrefs.GetString("Nation");
			if (Config.DicServerURL.ContainsKey(nation) == false) {
				if (Config.DicServerURL.ContainsKey(Config.DefaultNationCode) == true) {
					nation = Config.DefaultNationCode;
				}
				else {
					// This is reached only when neither code is a key, so DicServerURL must hold
					// at least one entry; ElementAt(0) throws on an empty collection.
					nation = Config.DicServerURL.Keys.ElementAt(0);
				}
				UnityEngine.PlayerPrefs.SetString("Nation", nation);
			}
			control.NationLabel.SetText(nation, false);

			// Version data looked up by the client version decides whether the system group is
			// shown and what memo text it carries.
			Version.Data versionData = Version.GetData(new System.Version(Config.Version));
			control.SystemGroup.SetActive(versionData.ShowVersionInfo);
			control.MemoLabel.SetText(versionData.Memo, false);
		}

		/// <summary>
		/// ログイン要求.
		/// </summary>
		/// <param name="loginID">ゲストID.</param>
		public static void IDLogin(string loginID)
		{
			SystemMsg control = NGameObject.NObject.Static.Instance.Title.SystemMsg.Control;

			// 状態が通常通りか判定.
			if (Logic.Static.Entity.State != Logic.NProtocol.NState.Static.Init) {
				// Any protocol state other than Init means a login is already under way, so the
				// request is refused with a notice.
				SystemMessage.Notify("SystemMsg_LoginProcess");
				return;
			}

			// ID判定.
			if (string.IsNullOrEmpty(loginID) || loginID == "\b") {
				// An empty ID, or one that is only the backspace character the keyboard can
				// return, is rejected before any network setup.
				SystemMessage.Notify("SystemMsg_LoginInputID");
				return;
			}

			// ログインサーバー取得.
			System.Version version = new System.Version(Config.Version);
			// The login server address comes from version data for the running client version, not
			// from the nation setting.
			string ip = Version.GetLoginServerIP(version);
			// Convert.ToUInt16 throws when the port value is outside 0 to 65535, so a bad entry
			// stops the login before the network settings change.
			ushort port = System.Convert.ToUInt16(Version.GetLoginServerPort(version));

			// ネットワーク設定確保.
			NGameObject.NObject.Static.Instance.System.Network.Ip = ip;
			NGameObject.NObject.Static.Instance.System.Network.Port = port;

			// 送信内容確保.
			string clientVersion = Config.Version;
			// The request carries both the client version and the downloaded resource version.
			string resourceVersion = NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceVersion;

			// アカウントログインを送る.
			Logic.NPerform.NLogin.CN_IdLogin.SendDev(ip, port, clientVersion, resourceVersion, loginID,
				false, Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.DeviceInfo);
			// The notice only reports that the attempt was sent; this method does not wait for a
			// reply.
			SystemMessage.Notify("SystemMsg_TryLogIn");
		}

		/// <summary>
		/// ログイン要求.
		/// </summary>
		/// <param name="loginID">ゲストID.</param>
		/// <param name="accountNo">アカウント番号.</param>
		/// <param name="auth">認証キー.</param>
		public static void IDLogin(string loginID, string accountNo, string auth)
		{
			SystemMsg control = NGameObject.NObject.Static.Instance.Title.SystemMsg.Control;

			// 状態が通常通りか判定.
			if (Logic.Static.Entity.State != Logic.NProtocol.NState.Static.Init) {
				SystemMessage.Notify("SystemMsg_LoginProcess");
				return;
			}

			// ID判定.
			if (string.IsNullOrEmpty(loginID) || loginID == "\b") {
				SystemMessage.Notify("SystemMsg_LoginInputID");
				return;
			}

			// ログインサーバー取得.
			System.Version version = new System.Version(Config.Version);
			// The state and ID checks and the address lookup match the guest overload; only the
			// send call and its extra fields differ.
			string ip = Version.GetLoginServerIP(version);
			ushort port = System.Convert.ToUInt16(Version.GetLoginServerPort(version));

			// ネットワーク設定確保.
			NGameObject.NObject.Static.Instance.System.Network.Ip = ip;
			NGameObject.NObject.Static.Instance.System.Network.Port = port;

			// 送信内容確保.
			string clientVersion = Config.Version;
			string resourceVersion = NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceVersion;
			Logic.NPerform.NLogin.CN_IdLogin.OsType osType = Logic.NPerform.NLogin.CN_IdLogin.OsType.Default;
			Logic.NPerform.NLogin.CN_IdLogin.MarketType marketType = Logic.NPerform.NLogin.CN_IdLogin.MarketType.Default;
			// The defaults above are replaced here, so each call of this overload reports Android
			// and GooglePlay.
			osType = Logic.NPerform.NLogin.CN_IdLogin.OsType.Android;
			marketType = Logic.NPerform.NLogin.CN_IdLogin.MarketType.GooglePlay;
			// Country and locale come from the same facade and are sent along with the account
			// number and auth key.
			string country = NGameObject.NToy.Static.Instance.Facade.Country;
			string locale = NGameObject.NToy.Static.Instance.Facade.Locale;
			
			// 토이 로그인을 보낸다.
			Logic.NPerform.NLogin.CN_IdLogin.SendToy(ip, port, clientVersion, resourceVersion, loginID, accountNo, auth,
				Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.DeviceInfo, osType, marketType, country, locale);
			SystemMessage.Notify("SystemMsg_TryLogIn");
		}

		/// <summary>
		/// チャンネルリストを再描画する.
		/// </summary>
		public static void RefreshChannelList()
		{
			// Channels are listed only in develop mode; otherwise the page shows groups alone.
			if (Config.DevelopAway == false) {
				return;
			}

			ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;

			// Without a selected group there is no channel tree to read, so GroupList.SelectGroup
			// has to be set first.
			if (control.GroupList.SelectGroup == null) {
				return;
			}

			if (control.ChannelList.gameObject.activeInHierarchy == false) {
				control.ChannelList.gameObject.SetActive(true);
			}

			// 前の選択情報を確保.
			if (control.ChannelList.SelectChannel != null) {
				if (control.GroupList.SelectGroup == null) {
					control.ChannelList.SelectChannel = null;
				}
				else {
					Logic.NFeature.GameServer.Channel currentChannel = null;
					// The old selection is looked up again by InfraIndex in the current group's
					// tree, so the current Channel object replaces the old one. A channel that
					// vanished or is no longer alive clears the selection.
					control.GroupList.SelectGroup.ChannelTree.TryGetValue(control.ChannelList.SelectChannel.InfraIndex,
						out currentChannel);
					control.ChannelList.SelectChannel = currentChannel;

					if (currentChannel == null || currentChannel.Alive == false) {
						control.ChannelList.SelectChannel = null;
					}
				}
			}

			// リストを抹消.
			control.ChannelList.List.RemoveAll();

			// チャンネルリストを構築.
			foreach (var channelKeyValue in control.GroupList.SelectGroup.ChannelTree) {
				// Dead channels get no row, so the list shows only channels with Alive set.
				if (channelKeyValue.Value.Alive == false) {
					continue;
				}
				
				NGameObject.NControl.NServerJoin2.ChannelListItem item =
					control.ChannelList.List.Add(new UIBase.NComponent.NList.ListItem(), true)
					as NGameObject.NControl.NServerJoin2.ChannelListItem;

				// 描画.
				item.Channel = channelKeyValue.Value;
				// Rows are labelled by ChannelIndex; for example, index 3 shows as CH.3.
				item.NameText.SetText("CH." + item.Channel.ChannelIndex, false);

				// ハンドラを設定.
				item.Button.Handler = new NHandler.NControl.NServerJoin.SelectChannel();
				// The row itself is the return key, so the SelectChannel handler receives the
				// ChannelListItem that was pressed.
				item.Button.SetReturnKey(item);

				// 選択状態判定.
				if (control.ChannelList.SelectChannel == null) {
					// With no surviving selection, the first alive channel in tree order becomes
					// selected and its box is shown; later rows show the box only when they match
					// it.
					control.ChannelList.SelectChannel = channelKeyValue.Value;
					item.SelectBox.SetActive(true);
				}
				else if (control.ChannelList.SelectChannel == channelKeyValue.Value) {
					item.SelectBox.SetActive(true);
				}
				else {
					item.SelectBox.SetActive(false);
				}
			}
		}

		/// <summary>
		/// マーケティングの指定で見せる順番にグループを並び替える.
		/// </summary>
		/// <returns>ソート済みのサーバー.</returns>
		private static List<Logic.NFeature.GameServer.Group> GetGroupSortList()
		{
			Dictionary<ushort, Logic.NFeature.GameServer.Group> serverGroupTree = Logic.Static.Entity.GameServer.GroupTree;

			// The list is the shared TempList, cleared and refilled on each call, so the returned
			// list is that same object and its contents change on the next call.
			List<Logic.NFeature.GameServer.Group> sortList = Logic.Static.Entity.GameServer.TempList;
			sortList.Clear();

			// 並び替えアルゴリズムの高速化のためにコレクションに詰め替える.
			StringBuilder errorMessage = new StringBuilder(4096);
			foreach (var groupKeyValue in serverGroupTree) {
				sortList.Add(groupKeyValue.Value);

				// Groups missing from the world table are still added; they are only reported, all
				// together in one error log after the loop.
				if (Version.ServerWorldTree.ContainsKey((int)groupKeyValue.Value.Index) == false) {
					errorMessage.AppendLine("MarketVersionXml / Not Contains GroupIndex / " + groupKeyValue.Value.Index);
				}
			}

			if (0 < errorMessage.Length) {
				UnityEngine.Debug.LogError(errorMessage.ToString());
			}

			// 並べかえ.
			Dictionary<int, Version.WorldData> marketWorldTree = Version.ServerWorldTree;
			// Groups are ordered by ascending WorldData.Sort; for example, Sort values 1, 3, 2
			// become 1, 2, 3. A group absent from the world table compares equal to every other
			// group, so its place is left to List.Sort, which does not keep the order of equal
			// elements.
			sortList.Sort(
				delegate(Logic.NFeature.GameServer.Group group1, Logic.NFeature.GameServer.Group group2) {
				Version.WorldData worldData1;
				bool result = marketWorldTree.TryGetValue((int)group1.Index, out worldData1);
				if (result == false) {
					return 0;
				}

				Version.WorldData worldData2;
				result = marketWorldTree.TryGetValue((int)group2.Index, out worldData2);
				if (result == false) {
					return 0;
				}

				if (worldData1.Sort > worldData2.Sort) {
					return 1;
				}
				else if (worldData1.Sort < worldData2.Sort) {
					return -1;
				}

				return 0;
			}
			);

			return sortList;
		}

		/// <summary>
		/// ログインサーバー情報を取得する.
		/// </summary>
		public static void InitializeServerList()
		{
			// 更新ボタンの使用を禁止.
			NGameObject.NObject.Static.Instance.Title.ServerRefresh.Initialize();

			ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			if (control.GroupList.gameObject.activeInHierarchy == false) {
				control.GroupList.gameObject.SetActive(true);
			}
			// Both lists are emptied and scrolled back before rebuilding, so repeated calls do not
			// stack duplicate rows.
			control.GroupList.RecommendServerList.ResetPosition();
			control.GroupList.RecommendServerList.RemoveAll();
			control.GroupList.ServerList.ResetPosition();
			control.GroupList.ServerList.RemoveAll();

			// 前の選択情報を確保.
			if (control.GroupList.SelectGroup != null) {
				Logic.NFeature.GameServer.Group currentGroup = null;
				// The previous selection is looked up again by Index in the current group tree. If
				// that group is gone, the selection becomes null and is set again below.
				Logic.Static.Entity.GameServer.GroupTree.TryGetValue(control.GroupList.SelectGroup.Index,
					out currentGroup);
				control.GroupList.SelectGroup = currentGroup;
			}

			// 最後につなげたサーバーを取得.
			int lastServerIndex = -1;
			// The last-connected server index is stored as text, and -1 means none. int.TryParse
			// sets the result to 0 when the text does not parse, so a malformed value is treated
			// as index 0.
			string value = NBase.PlayerPrefs.GetString("LastServer");
			if (string.IsNullOrEmpty(value) == false) {
				int.TryParse(value, out lastServerIndex);
			}

			// 接続率が低いグループを推奨する.
			Logic.NFeature.GameServer.Group selectGroup = null;
			foreach (Logic.NFeature.GameServer.Group group in Logic.Static.Entity.GameServer.GroupTree.Values) {
				// 表示非表示を判定.
				if (group.IsShow == false) {
					continue;
				}

				// 前回接続したサーバーを検索だったら、左上を固定のため、判定を行わない.
				if (group.Index == lastServerIndex) {
					selectGroup = group;
					break;
				}

				if (selectGroup == null) {
					selectGroup = group;
				}
				else {
					// 除算.
					float currentRate = 0.0f;
					// Load is Connection divided by MaxConnection, or 0 when MaxConnection is 0.
					// Example: 40 of 100 gives 0.4 and 90 of 100 gives 0.9, so the 0.4 group is
					// kept.
					if (0 < selectGroup.MaxConnection) {
						currentRate = (float)selectGroup.Connection / (float)selectGroup.MaxConnection;
					}

					float rate = 0.0f;
					if (0 < group.MaxConnection) {
						rate = (float)group.Connection / (float)group.MaxConnection;
					}

					// The strict comparison keeps the earlier group on a tie.
					if (currentRate > rate) {
						selectGroup = group;
					}
				}
			}

			// サーバーが一つもない.
			if (selectGroup == null) {
				// With no shown group, both lists stay empty and RefreshChannelList is not
				// reached.
				return;
			}

			// UIの初回の初期設定を行う.
			if (control.GroupList.SelectGroup == null) {
				// The pick becomes the selection only when nothing valid was selected, so an
				// earlier choice survives a refresh.
				control.GroupList.SelectGroup = selectGroup;
			}

			// 推奨サーバー.
			string labelReadMessage = "UIServerJoin_LatelyServer";
			// The heading names the latest server when the pick is the last-connected one, and a
			// recommendation otherwise.
			if (selectGroup.Index != lastServerIndex) {
				labelReadMessage = "UIServerJoin_RecommendServer";
			}

			control.GroupList.RecommendLabel.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(labelReadMessage), false);
			NGameObject.NControl.NServerJoin2.GroupListItem recommendItem =
				control.GroupList.RecommendServerList.Add(new UIBase.NComponent.NList.ListItem(), true)
				as NGameObject.NControl.NServerJoin2.GroupListItem;

			// テーブル情報を取得.
			string name = "Unknown";
			string nameEng = "Unknown";
			string icon = "blank64";
			bool burningCharacter = false;
			// Groups without a ServerName row still show, with the Unknown names and the blank64
			// icon.
			ClientLogic.Table.NFlyweight.NServerName.ServerName.Flyweight serverNameData =
				ClientLogic.Table.NFlyweight.NServerName.ServerName.Static.Instance.Container.SearchIndex(selectGroup.Index);
			if (serverNameData != null) {
				name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(serverNameData.ServerName.Value);
				nameEng = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(serverNameData.ServerNameEng.Value);
				icon = serverNameData.Icon.Value;
				burningCharacter = BurningCharacter.IsApplyServer(serverNameData.GroupIndex.Value);
			}

			// コントロールに登録する.
			recommendItem.BigSizeItem.Initialize(selectGroup, icon, name, nameEng, selectGroup.IsNewMark, burningCharacter);
			recommendItem.BigSizeItem.FrameButton.Handler =
				new NHandler.NControl.NServerJoin.SelectGroup();
			recommendItem.BigSizeItem.FrameButton.SetReturnKey(recommendItem.BigSizeItem);
			// The item is switched on only when its group is the current selection.
			if (control.GroupList.SelectGroup == selectGroup) {
				recommendItem.BigSizeItem.SetActive(true);
			}
			else {
				recommendItem.BigSizeItem.SetActive(false);
			}

			// マーケティングの指定で見せる順番にグループを並び替える.
			List<Logic.NFeature.GameServer.Group> sortList = GetGroupSortList();

			int count = 0;
			NGameObject.NControl.NServerJoin2.NGroupListItem.ChildItem targetItemControl = null;
			foreach (Logic.NFeature.GameServer.Group group in sortList) {
				// 表示非表示を判定.
				if (group.IsShow == false) {
					continue;
				}

				// Shown groups fill two columns. An even count starts a new row in its left slot,
				// and an odd count fills the right slot of row count / 2. Example: counts 0, 1 and
				// 2 go to row 0 left, row 0 right and row 1 left. Hidden groups do not advance
				// count, so no slot is left empty.
				bool isFirst = ((count % 2) == 0 ? true : false);
				if (isFirst == true) {
					NGameObject.NControl.NServerJoin2.GroupListItem item =
						control.GroupList.ServerList.Add(new UIBase.NComponent.NList.ListItem(), true)
						as NGameObject.NControl.NServerJoin2.GroupListItem;

					targetItemControl = item.LeftItem;
				}
				else {
					int index = count / 2;
					NGameObject.NControl.NServerJoin2.GroupListItem item =
						control.GroupList.ServerList.Search(index).Item
						as NGameObject.NControl.NServerJoin2.GroupListItem;

					targetItemControl = item.RightItem;
				}

				// テーブル情報を取得.
				string nameData = "Unknown";
				string nameEngData = "Unknown";
				string iconData = "blank64";
				bool burningCharacterData = false;
				ClientLogic.Table.NFlyweight.NServerName.ServerName.Flyweight serverNameDataData =
					ClientLogic.Table.NFlyweight.NServerName.ServerName.Static.Instance.Container.SearchIndex(group.Index);
				if (serverNameDataData != null) {
					nameData = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(serverNameDataData.ServerName.Value);
					nameEngData = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(serverNameDataData.ServerNameEng.Value);
					iconData = serverNameDataData.Icon.Value;
					burningCharacterData = BurningCharacter.IsApplyServer(serverNameDataData.GroupIndex.Value);
				}

				// コントロールに登録する.
				targetItemControl.Initialize(group, iconData, nameData, nameEngData, group.IsNewMark, burningCharacterData);
				targetItemControl.FrameButton.Handler =
					new NHandler.NControl.NServerJoin.SelectGroup();
				targetItemControl.FrameButton.SetReturnKey(targetItemControl);
				if (control.GroupList.SelectGroup == group) {
					targetItemControl.SetActive(true);
				}
				else {
					targetItemControl.SetActive(false);
				}

				++count;
			}

			// リストを再描画する.
			if (Config.DevelopAway == true) {
				RefreshChannelList();
			}
		}

		/// <summary>
		/// ログインポップアップを表示する.
		/// </summary>
		public static void ShowLoginDialog()
		{
			// 超フォーカス状態にする.
			ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;

			// The control is enabled only if it is not already enabled, and the dialog opens
			// showing the stored LoginID.
			if (control.IsEnabled() == false) {
				control.Enable(false);
			}

			control.LoginDialog.gameObject.SetActive(true);
			control.LoginDialog.IDInputText.SetText(NGameObject.NObject.NStatic.Static.Instance.LoginID, false);

			// IDを入れて下さいメッセージを表示する.
			if (string.IsNullOrEmpty(NGameObject.NObject.NStatic.Static.Instance.LoginID) == false) {
				SystemMessage.Notify("SystemMsg_LoginInputID");
			}

			// キーボードを開く.
			NGameProcess.NStatic.Keyboard.Open(CallbackIDInput, true);

			// ログインテキストを消去.
			NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginLabel.SetActive(false);
		}

		/// <summary>
		/// キーボード入力完了時に呼び出されるコールバック.
		/// </summary>
		/// <param name="text">入力テキスト.</param>
		/// <param name="isEnd">入力完了判定.</param>
		public static void CallbackIDInput(string text, bool isEnd)
		{
			ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			CUIText inputText = control.LoginDialog.IDInputText;

			// An empty result or a lone backspace restores the previous LoginID, or the localized
			// input prompt when there is none; in that case the prompt text becomes the stored
			// LoginID.
			if (string.IsNullOrEmpty(text) || text == "\b") {
				// 入力テキストがない場合に復旧させる.
				if (string.IsNullOrEmpty(NGameObject.NObject.NStatic.Static.Instance.LoginID)) {
					text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIServerJoin_Input_ID");
				}
				else {
					text = NGameObject.NObject.NStatic.Static.Instance.LoginID;
				}
			}

			// 過去の名前を保持しておく.
			NGameObject.NObject.NStatic.Static.Instance.LoginID = text.Trim();
			// LoginID keeps the trimmed text, while the label shows the text untrimmed.
			inputText.SetText(text, false);

			// ゲストアカウント最新情報に更新.
			if (NGameObject.NToy.Static.Instance.Facade.Npsn != NGameObject.NObject.NStatic.Static.Instance.LoginID) {
				// The guest account is rewritten only when its Npsn differs from the new LoginID,
				// which is passed as both account fields with an empty third argument.
				NGameObject.NToy.Static.Instance.Facade.SetGuest(true);
				NGameObject.NToy.Static.Instance.Facade.SetAccount(
					NGameObject.NObject.NStatic.Static.Instance.LoginID,
					NGameObject.NObject.NStatic.Static.Instance.LoginID,
					string.Empty);
			}
		}
	}
}
