using UnityEngine;
using UIBase.NComponent;
using static Logic.NFeature.GameServer;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NServerJoin2
{
	/// <summary>
	/// 채널 리스트 아이템.
	/// </summary>
	public class ChannelListItem : UIListItem
	{
		#region 멤버 필드 - Cocos Object Model
		/// <summary>
		/// 채널 이름 텍스트.
		/// </summary>
		public CUIText NameText;
		#endregion
		
		#region 멤버 필드 - Unity Bind
		/// <summary>
		/// 선택 버튼.
		/// </summary>
		public CUIButton Button;

		/// <summary>
		/// 선택 상자.
		/// </summary>
		public GameObject SelectBox;
		#endregion

		#region 내부 상태
		/// <summary>
		/// 채널 정보.
		/// </summary>
		public Channel Channel { get; set; }
		#endregion
	}
}
