namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase.NComponent;
	
	using Logic.NFeature.NProperty;
	using Logic.NFeature;
	
	/// <summary>
	/// 친구 따라가기 결과
	/// </summary>
	public class FriendFollowResult : IControl
	{
		/// <summary>
		/// 결과 창 전체
		/// </summary>
		public GameObject FriendFollowObject;
		/// <summary>
		/// 친구 따라가기 성공 표시
		/// </summary>
		public GameObject FriendSuccessObject;
		/// <summary>
		/// 친구 따라가기 실패 표시
		/// </summary>
		public GameObject FriendFailObject;
		/// <summary>
		/// 파티 따라가기 성공 표시
		/// </summary>
		public GameObject PartySuccessObject;
		/// <summary>
		/// 파티 따라가기 실패 표시
		/// </summary>
		public GameObject PartyFailObject;
		/// <summary>
		/// 보여줄 메시지
		/// </summary>
		public CUIText TextMessage;
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public CUIButton BtnConfirm;

		/// <summary>
		/// 결과 창을 여는 시간
		/// </summary>
		System.DateTime openTime;
		/// <summary>
		/// 에러 코드
		/// </summary>
		uint errorCode;
		
		public override void SetBackButton()
		{
			StackBackButton.Push(this.BtnConfirm);
		}
		
		/// <summary>
		/// Control open or close
		/// </summary>
		/// <param name="errorCode">에러 코드</param>
		public void Open( uint errorCode )
		{
			// On success the window stays hidden for one second and LateUpdate then shows it; on
			// error it is shown at once.
			if ( 0 == errorCode )
			{
				this.FriendFollowObject.SetActive( false ); // friendfollow-object false
				
				this.errorCode = errorCode;
				this.openTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(1);
			}
			else
			{
				this.errorCode = errorCode;
				this.delayOpen();
			}
		}
		
		/// <summary>
		/// Used in Open
		/// </summary>
		private void delayOpen()
		{
			this.FriendFollowObject.SetActive( true ); // friendfollow-object true
			
			this.FriendSuccessObject.SetActive(false);
			this.FriendFailObject.SetActive(false);
			this.PartySuccessObject.SetActive(false);
			this.PartyFailObject.SetActive(false);
			
			// This flag decides whether the party or the friend result icon is shown.
			bool PartyFollow = Logic.Static.Entity.User.Property.Player.CallPartyFollow;
			
			string message = string.Empty;
			if ( 0 == errorCode )
			{
				const string _key = "FriendFollowResult_Success";
				
				User user = Logic.Static.Entity.User;
				World world = user.Property.World;
				ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight flyweight = world.Flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
				
				string WorldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( flyweight.WorldName );
				string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( _key );
				message = string.Format( msg, WorldName);
				
				this.TextMessage.SetText( message );
				
				if ( PartyFollow )
				{
					this.PartySuccessObject.SetActive(true);
				}
				else
				{
					this.FriendSuccessObject.SetActive(true);
				}
			}
			else
			{
				const string _key = "FriendFollowResult_Default_Fail";
				
				// The error code is turned into an uppercase hex key: 255 becomes "0xFF". That key
				// is looked up in the language table and the default failure text is used when
				// nothing is found.
				string errCode = string.Format("0x{0}", this.errorCode.ToString("X"));
				message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( _key );
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight flyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(errCode);
	
				if ( flyweight != null )
				{
					message = flyweight.Msg.Value;
				}
				
				this.TextMessage.SetText(message);
				
				if ( PartyFollow )
				{
					PartyFailObject.SetActive( true );
				}
				else
				{
					FriendFailObject.SetActive( true );
				}
			}
		}
		
		private void LateUpdate()
		{
		    // Waits until openTime has passed; a default openTime lets it go through at once.
		    if ( this.openTime > Swift.Infra.Clock.Static.ServerTime.LocalTime() )
		    {
				return;
		    }
		    
			// Once the result window is visible, LateUpdate stops calling delayOpen, so the window
			// is filled only once.
			if ( this.FriendFollowObject.activeInHierarchy )
			{
				return;
			}
			
			delayOpen();
		}
	}
}
