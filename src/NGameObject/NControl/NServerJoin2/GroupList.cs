using UnityEngine;
using static Logic.NFeature.GameServer;
using UIBase.NComponent;

namespace NGameObject.NControl.NServerJoin2
{
	/// <summary>
	/// 그룹 리스트 컨트롤러.
	/// </summary>
	public class GroupList : MonoBehaviour
	{
		#region 멤버 필드 - Cocos Object Model
		/// <summary>
		/// 추천 서버 라벨.
		/// </summary>
		public CUIText RecommendLabel;
		#endregion
		
		#region 멤버 필드 - Unity Bind
		/// <summary>
		/// 추천 서버 그룹 리스트.
		/// </summary>
		public CUIListNew RecommendServerList;

		/// <summary>
		/// 그룹 리스트.
		/// </summary>
		public CUIListNew ServerList;
		#endregion

		#region 내부 상태
		/// <summary>
		/// 선택된 그룹.
		/// </summary>
		public Group SelectGroup { get; set; }
		#endregion
	}
}
