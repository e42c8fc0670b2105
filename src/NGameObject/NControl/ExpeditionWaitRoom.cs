/*
 * Opens the expedition waiting room as either the private or the public room, after an optional
 * delay measured in Ticker ticks. The open methods only record the master flag and a target tick.
 * LateUpdate polls both pending opens each frame and shows the room once the tick is reached.
 * Master status decides whether the master or the entry controls are shown.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using NGameObject.NControl.NExpeditionWaitRoom;
	using Swift.Infra.Clock;
	
	using UIBase.NComponent;
	
	/// <summary>
	/// 협곡 대기실
	/// </summary>
	public class ExpeditionWaitRoom : IControl
	{
		private bool isMaster { get; set; } //권한, true면 방장 권한이 있는 행동이 보인다
		private bool delayOpenPrivate { get; set; } //프라이빗 방을 열기 위해서 플래그를 건다
		/// <summary>
		/// Tick at which the pending private room opens. OpenPrivateRoom always sets it 1000 ticks
		/// ahead.
		/// </summary>
		private ulong delayOpenPrivateTick { get; set; }
		private bool delayOpenPublic { get; set; }
		private ulong delayOpenPublicTick { get; set; }
		
		/// <summary>
		/// 협곡 제목
		/// </summary>
		public CUIText TextExpeditionName;
		/// <summary>
		/// 협곡 대기 카운팅
		/// </summary>
		public CUIText TextUserCounting;
		/// <summary>
		/// 협곡 최대 인원
		/// </summary>
		public CUIText TextMaxUserCounting;
		/// <summary>
		/// 협곡 대기실 - 비공개 방
		/// </summary>
		public GameObject PrivateRoomGameObject;
		public PrivateRoom PrivateRoom;
		/// <summary>
		/// 협곡 대기실 - 공개 방
		/// </summary>
		public GameObject PublicRoomGameObject;
		public PublicRoom PublicRoom;
		/// <summary>
		/// 협곡 대기실 나가기 창(이탈방지 메시지 표시)
		/// </summary>
		public GameObject ExitObject;
		public NExpeditionWaitRoom.ExitPopup Exit;
		public InvitePopup InvitePopup;
		
		public override void SetBackButton(){} //뒤로가기 버튼 숨기룡~
		
		public void OpenPrivateRoom( bool master )
		{
			Enable(false);
			// isMaster is shared with the public path, so a later open call replaces the value
			// that a pending open will read.
			this.isMaster = master;
			this.delayOpenPrivate = true;
			this.delayOpenPrivateTick = (ulong)(Ticker.TickCount + 1000);
		}
		
		private void UpdateOpenPrivateRoom()
		{
			if( false == this.delayOpenPrivate )
			{
				return;
			}
			
			ulong _now_tick = (ulong)Ticker.TickCount;
			if( _now_tick < this.delayOpenPrivateTick )
			{
				return;
			}
			
			if( true == this.isMaster )
			{
				this.PrivateRoom.MasterObject.SetActive( true );
				this.PrivateRoom.EntryObject.SetActive( false );
			}
			else
			{
				this.PrivateRoom.MasterObject.SetActive( false );
				this.PrivateRoom.EntryObject.SetActive( true );
			}
			
			this.ExitObject.SetActive( false );
			this.PrivateRoomGameObject.SetActive( true );
			this.PublicRoomGameObject.SetActive( false );

			// Only the master's private room gets Open called. isMaster is reset afterwards, while
			// the public path leaves it set.
			if( true == this.isMaster )
			{
				this.PrivateRoom.Open();
			}
			this.isMaster = false;
			this.delayOpenPrivate = false;
			this.delayOpenPrivateTick = 0;
		}
		
		public void OpenPublicRoom(bool delay, bool master) //1초 딜레이 후 창이 열리게 해준다.
		{
			Enable(false);
			this.isMaster = master;
			
			// Without a delay the room is shown at once and no pending flag is set, so LateUpdate
			// has nothing to do for it.
			if( false == delay )
			{
				NoDelayOpenPublicRoom();
				return;
			}
			
			int DELAY_TIME = 1000;
			this.delayOpenPublic = true;
			this.delayOpenPublicTick = (ulong)Ticker.TickCount + (ulong)DELAY_TIME;
		}
		
		private void NoDelayOpenPublicRoom()
		{
			if( true == this.isMaster )
			{
				this.PublicRoom.MasterObject.SetActive( true );
				this.PublicRoom.EntryObject.SetActive( false );
			}
			else
			{
				this.PublicRoom.MasterObject.SetActive( false );					//방장 
				this.PublicRoom.EntryObject.SetActive( true );						//일반
			}
			
			this.ExitObject.SetActive( false );
			this.PrivateRoomGameObject.SetActive( false );
			this.PublicRoomGameObject.SetActive( true );
			// Both the countdown and the button's seconds label start from the configured
			// expedition start countdown.
			int count_down = Logic.NConfig.Static.NLogic.Expedition.StartCountdown;
			this.PublicRoom.SetCountDown( count_down );
			this.PublicRoom.TextBtnSecond.SetText( count_down.ToString() );
		}
		
		private void UpdateOpenPublicRoom()
		{
			if( false == this.delayOpenPublic )
			{
				return;
			}
			
			ulong _now_tick = (ulong)Ticker.TickCount;
			if( _now_tick < this.delayOpenPublicTick )
			{
				return;
			}
			
			NoDelayOpenPublicRoom();
			
			this.delayOpenPublic = false;
			this.delayOpenPublicTick = 0;
		}
		
		public void Close()
		{
			this.PrivateRoomGameObject.SetActive( false );
			this.PublicRoomGameObject.SetActive( false );
			this.ExitObject.SetActive( false );
			
			Disable();
		}
		
		/// <summary>
		/// Promotes the local user to master in whichever room is showing. When the private room is
		/// inactive, the public room is changed even if neither room is visible.
		/// </summary>
		public void ChangeMaster()
		{
			if( true == this.PrivateRoomGameObject.activeInHierarchy )
			{
				this.PrivateRoom.MasterObject.SetActive( true );
				this.PrivateRoom.EntryObject.SetActive( false );
			}
			else
			{
				this.PublicRoom.MasterObject.SetActive( true );
				this.PublicRoom.EntryObject.SetActive( false );
			}
		}
		
		/// <summary>
		/// Private is checked before public, so if both deadlines pass in one frame the public room
		/// is shown last and stays visible.
		/// </summary>
		private void LateUpdate()
		{
			UpdateOpenPrivateRoom();
			UpdateOpenPublicRoom();
		}
	}
}
