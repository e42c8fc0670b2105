using UnityEngine;
using static Logic.NFeature.GameServer;
using UIBase.NComponent;

namespace NGameObject.NControl.NServerJoin2
{
	/// <summary>
	/// 채널 리스트 컨트롤러.
	/// </summary>
	public class ChannelList : MonoBehaviour
	{
		#region 멤버 필드 - Cocos Object Model
		/// <summary>
		/// 아이템 생성/추적 관리자.
		/// </summary>
		public CUIListNew List;
		#endregion
		
		/// <summary>
		/// 선택된 채널.
		/// </summary>
		public Channel SelectChannel { get; set; }
	}
}
