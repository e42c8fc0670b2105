using Logic.NFeature;
using Logic.NFeature.NAgent;
using Flyweight = Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight;

namespace NGameProcess.NTitle.NHandler.NSwift
{
	/// <summary>
	/// 입장 이벤트 (타이틀): the move from the server choice to the game server's lobby. The
	/// character, field and shop events come only after the lobby has put its own handler in place.
	/// </summary>
	internal class GameJoin : Logic.NEvent.IGameJoin
	{
		/// <summary>
		/// 로비 입장 완료: the lobby scene starts.
		/// </summary>
		public void OnJoinLobby( )
		{
			NGameProcess.NLobby.Facade.Start( );
		}

		/// <summary>
		/// 이동 실패: the away fail popup in place of the group list.
		/// </summary>
		public void OnAwayFail( )
		{
			NFunction.TitlePopup.OpenAwayFailPopup( );
		}

		/// <summary>
		/// 이동 중 접속이 끊겼습니다: the login server is left for the game server; the title has no
		/// field to leave.
		/// </summary>
		public void OnAwayDisconnect( )
		{
		}

		public void OnJoinField( ) { }
		public void OnCreateCharacterFail( ) { }
		public void OnCreateCharacter( LobbyUser agent ) { }
		public void OnDeleteCharacter( long charNo ) { }
		public void OnCancelDeleteCharacter( long charNo ) { }
		public void SearchUserEqualWorld( IAgent agent, bool existParty ) { }
		public void OnUpdateStamina( bool battle, int stamina ) { }
		public void OnInitStaminaPurchaseInfo( int purchaseCount, Flyweight flyweight ) { }
		public void OnPurchaseStamina( int stamina, int purchaseCount, Flyweight flyweight ) { }
		public void OnCompleteView( Logic.NConfig.UserView.Info info ) { }
		public void OnAdjustCash( ) { }
		public void OnAdjustMoney( ) { }
		public void OnAdjustGoldLeaf( ) { }
		public void OnBuyCharacterSlot( ) { }
		public void OnInitBanner( ) { }
		public void OnShowTapjoyBanner( Logic.NTable.NBanner.Tapjoy tapjoy ) { }
		public void OnShowToyBanner( ushort index ) { }
		public void OnCustomEvent( string name, string category, string p1, string p2 ) { }
		public void OnKick( uint errorCode ) { }
		public void OnFirstFriends( ) { }
		public void OnChangeCharacterName( long charNo, string charName ) { }
		public void OnBlockNickName( long charNo ) { }
		public void OnPing( ulong diff ) { }
		public void OnPreventMacro( int cautionCount ) { }
		public void OnChangeCrystal( ) { }
		public void OnAwayPending( ) { }
	}
}
