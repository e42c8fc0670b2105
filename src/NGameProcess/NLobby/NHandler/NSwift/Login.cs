using Logic.NEvent;
using Logic.NFeature;

namespace NGameProcess.NLobby.NHandler.NSwift
{
	#region Login

	/// <summary>
	/// Lobby login handler
	/// </summary>
	class Login : ILogin
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public Login()
		{
		}
		#endregion

		#region ILogin member

		/// <summary>
		/// Login 성공 이벤트
		/// </summary>
		public void OnLogin()
		{
		}

		/// <summary>
		/// Login 대기 이벤트
		/// </summary>
		/// <param name="waitCount">대기 인원</param>
		public void OnWait(System.UInt32 waitCount)
		{
		}

		/// <summary>
		/// Login Group 정보 수신 이벤트
		/// </summary>
		public void OnChannelList(GameServer.Group group)
		{
		}

		/// <summary>
		/// Login Group 목록 수신 이벤트
		/// </summary>
		public void OnGroupList()
		{
		}

		/// <summary>
		/// Login 기존 접속일때 처리
		/// </summary>
		public void OnJoin()
		{
		}

		/// <summary>
		/// Empty on purpose like the other lobby login handlers; a guest removal notice does
		/// nothing in this scene.
		/// </summary>
		public void OnRemoveGuest()
		{
		}
		#endregion
	}
	#endregion

}
