/*
 * Handles the login callbacks for the title screen. OnLogin sets the validation hash key, hides
 * the login UI, saves the login ID and opens per-account prefs, then rebuilds the server list and
 * closes the popups and keyboard. OnWait runs the login-queue popup and keeps the last queue count
 * and the time it last changed, so each update can show how the queue moved. OnChannelList copies
 * a changed group into every server-list item with the same Index. OnRemoveGuest deletes the
 * "RemoveAccount" cache table that OnLogin reads.
 */
namespace NGameProcess.NTitle.NHandler.NSwift
{
	/// <summary>
	/// 로그인.
	/// </summary>
	internal class Login : Logic.NEvent.ILogin
	{
		/// <summary>
		/// 로그인 성공.
		/// </summary>
		public void OnLogin()
		{
			// The "RemoveAccount"/"Root" table read here is the same table that OnRemoveGuest
			// deletes.
			NBase.NFileCache.NFeature.Table removeAccountTable = NBase.NFileCache.NFunction.Config.SearchAndCreateTable( "RemoveAccount", "Root" );
			string id_beforeID = NBase.NFileCache.NFunction.Config.GetCell( removeAccountTable, "BeforeID" );
			if( false == string.IsNullOrEmpty( id_beforeID ) == true )
			{
			}

			// The key stays 0 when the nation code is "Develop" or the platform is not Android;
			// only an Android build with any other nation code calls Hash.Get().
			int hashKey = 0;
			if( ClientLogic.NXml.Config.DefaultNationCode != "Develop" )
			{
				UnityEngine.RuntimePlatform platform = UnityEngine.Application.platform;
				if( platform == UnityEngine.RuntimePlatform.Android )
				{
					hashKey = Swift.Infra.IO.Hash.Get();
				}
			}

			// SetHashKey is called in every case, so a 0 key is passed on when no hash was
			// computed.
			Logic.NPerform.NLogin.CN_Validate.SetHashKey( hashKey );

			NGameObject.NObject.Static.Instance.Title.LoginProcessing = false;
			NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginGroup.SetActive( false );
			NGameObject.NControl.ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			string loginID = NGameObject.NObject.NStatic.Static.Instance.LoginID;
			// The ID goes into Unity PlayerPrefs under "LoginID" before NBase.PlayerPrefs is
			// opened with the same ID.
			UnityEngine.PlayerPrefs.SetString( "LoginID", loginID );
			NBase.PlayerPrefs.Open( loginID );
			if( control.LoginDialog.gameObject.activeInHierarchy == true )
				control.LoginDialog.gameObject.SetActive( false );
			// The server list is rebuilt after the login UI is hidden; OnGroupList and OnJoin
			// trigger the same rebuild.
			NFunction.ServerJoin.InitializeServerList( );

			NFunction.TitlePopup.Close( );

			NGameProcess.NStatic.Keyboard.Close();
		}
		/// <summary>
		/// 로그인 대기 열 입장.
		/// </summary>
		/// <param name="waitCount">대기 중인 유저 수.</param>
		public void OnWait( uint waitCount )
		{
			// Both login views are hidden only when they are active, so later wait notifications
			// repeat no work here.
			if( NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginGroup.activeInHierarchy == true )
				NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginGroup.SetActive( false );
			if( NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.LoginDialog.gameObject.activeInHierarchy == true )
				NGameObject.NObject.Static.Instance.Title.ServerJoin.Control.LoginDialog.gameObject.SetActive( false );

			NGameObject.NControl.TitlePopup popup = NGameObject.NObject.Static.Instance.Title.TitlePopup.Control;
			// The popup opens only on the first notification; later calls just refresh the count
			// and time in the open popup.
			if( popup.IsEnabled( ) == false )
			{
				NFunction.TitlePopup.OpenLoginWaitPopup( );
			}

			NFunction.TitlePopup.RefreshWaitCount( waitCount );

			// waitSlope is the size of the change from the last different count, with the larger
			// value first so the uint subtraction cannot wrap. For example, a last count of 120
			// and a new count of 100 give 20, and so do 100 then 120. It stays 0 while
			// LastWaitCount is 0.
			uint waitSlope = 0;
			if( popup.LastWaitCount != 0 )
				waitSlope = ( popup.LastWaitCount > waitCount ) ? popup.LastWaitCount - waitCount : waitCount - popup.LastWaitCount;

			double waitSeconds = 0.0;
			// LastWaitTime moves only when the count changes, so the seconds keep growing while
			// the queue stands still. For example, the count changes at 10:00:00 and the same
			// count arrives at 10:00:30, so 30 seconds are passed on.
			waitSeconds = ( System.DateTime.Now - popup.LastWaitTime ).TotalSeconds;

			// The time and count are updated after the slope and seconds are measured, so both are
			// still measured from the previous change.
			if( popup.LastWaitCount != waitCount )
			{
				popup.LastWaitCount = waitCount;
				popup.LastWaitTime = System.DateTime.Now;
			}

			NFunction.TitlePopup.RefreshWaitTime( waitCount, waitSlope, waitSeconds );
		}
		/// <summary>
		/// 채널 리스트 갱신.
		/// </summary>
		/// <param name="group">그룹 정보.</param>
		public void OnChannelList( Logic.NFeature.GameServer.Group group )
		{
			// 서버 리스트에서 같은 인덱스의 그룹을 갱신해준다.
			NGameObject.NControl.ServerJoin2 serverJoin = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			// Recommended rows hold a single BigSizeItem. Every row whose group Index matches is
			// replaced and redrawn, not just the first one.
			foreach( UIBase.NComponent.NList.ListItem item in serverJoin.GroupList.RecommendServerList.ListItem )
			{
				NGameObject.NControl.NServerJoin2.GroupListItem serverList = item.Item as NGameObject.NControl.NServerJoin2.GroupListItem;

				if( serverList.BigSizeItem.Group.Index != group.Index )
					continue;

				serverList.BigSizeItem.Group = group;
				serverList.BigSizeItem.RefreshStatus( );
			}

			// Regular rows hold a left and a right group. Only the right one is checked for null
			// before its Index is compared.
			foreach( UIBase.NComponent.NList.ListItem item in serverJoin.GroupList.ServerList.ListItem )
			{
				NGameObject.NControl.NServerJoin2.GroupListItem serverList = item.Item as NGameObject.NControl.NServerJoin2.GroupListItem;

				if( serverList.LeftItem.Group.Index == group.Index )
				{
					serverList.LeftItem.Group = group;
					serverList.LeftItem.RefreshStatus( );
				}

				if( serverList.RightItem.Group == null )
                    continue;

				if( serverList.RightItem.Group.Index == group.Index )
				{
					serverList.RightItem.Group = group;
					serverList.RightItem.RefreshStatus( );
				}
			}

			if( true == ClientLogic.NXml.Config.DevelopAway )
			{
				// 사설 서버에선 채널 갱신시 참여 가능 명수가 증감되는거에 대한 보려주기가 정확해야해서 정확한 채널 리스트를 얻기위한 수정
				NFunction.ServerJoin.RefreshChannelList( );
			}
		}
		/// <summary>
		/// 서버 리스트 갱신.
		/// </summary>
		public void OnGroupList( )
		{
			NFunction.ServerJoin.InitializeServerList( );
		}
		/// <summary>
		/// 게임 월드 입장 완료.
		/// </summary>
		public void OnJoin( )
		{
			NFunction.ServerJoin.InitializeServerList( );
		}

		/// <summary>
		/// 게스트 계정 삭제 결과 수신시 적용.
		/// </summary>
		public void OnRemoveGuest( )
		{
			// After this delete, the next OnLogin reads BeforeID from a new lookup of the same
			// table.
			NBase.NFileCache.NFunction.Config.DeleteTable( "RemoveAccount", "Root" );
		}
	}
}
