using UnityEngine;
using UIBase.NComponent;
using static Logic.NFeature.GameServer;

namespace NGameObject.NControl.NServerJoin2.NGroupListItem
{
	/// <summary>
	/// One server group cell. It shows the group's icon and names, and a load status that also
	/// decides whether the cell can be clicked.
	/// </summary>
	public class ChildItem : MonoBehaviour
	{
		#region 멤버 필드 - Cocos Object Model
		/// <summary>
		/// 버튼.
		/// </summary>
		public CUIButton FrameButton;
		
		/// <summary>
		/// 아이콘 스프라이트.
		/// </summary>
		public CUISprite Icon;
		
		/// <summary>
		/// 새 서버 마크.
		/// </summary>
		public CUISprite NewMark;
		#endregion
		
		#region 멤버 필드 - Cocos Object Model
		/// <summary>
		/// 서버 이름 텍스트.
		/// </summary>
		public CUIText Name;
		
		/// <summary>
		/// 영어 서버 이름 텍스트.
		/// </summary>
		public CUIText NameEng;
		#endregion
		
		#region 멤버 필드 - Unity Bind
		/// <summary>
		/// 버튼 콜라이더.
		/// </summary>
		public BoxCollider ButtonCollider;
		
		/// <summary>
		/// 접속 상태 표시 오브젝트 - 한산.
		/// </summary>
		public GameObject StatusIdle;
		
		/// <summary>
		/// 접속 상태 표시 오브젝트 - 평상.
		/// </summary>
		public GameObject StatusComplex;
		
		/// <summary>
		/// 접속 상태 표시 오브젝트 - 혼잡.
		/// </summary>
		public GameObject StatusFull;
		
		/// <summary>
		/// 접속 상태 표시 오브젝트 - 점검.
		/// </summary>
		public GameObject StatusMaintainance;
		
		/// <summary>
		/// 이벤트  서버 두배 아이콘
		/// </summary>
		public GameObject BurningEventIcon;
		#endregion

		#region 내부 필드
		/// <summary>
		/// 게임 서버 정보.
		/// </summary>
		private Group group;
		
		/// <summary>
		/// 게임 서버 정보.
		/// </summary>
		public Group Group
		{
			// Set by Initialize; RefreshStatus reads it, so it must be assigned before any
			// refresh.
			get { return this.group; } set { this.group = value; }
		}
		#endregion
		
		#region 기본 오브젝트 관리
		/// <summary>
		/// 초기화 작업 수행.
		/// </summary>
		/// <param name="icon">서버 아이콘.</param>
		/// <param name="serverNameKor">서버이름.</param>
		public void Initialize(Group group, string icon, string serverNameKor, string serverNameEng, bool isNew, bool isBurningEvent)
		{	
			// The GameObject is activated first so a pooled, hidden cell becomes visible again
			// before it is filled.
			this.gameObject.SetActive(true);
			this.group = group;
			
			Icon.SetSprite(icon, false);
			NewMark.gameObject.SetActive(isNew);
			FrameButton.SetState(true, true);
			Name.SetText(serverNameKor, false);
			NameEng.SetText(serverNameEng, false);
			// The collider is taken from FrameButton on every Initialize, which replaces whatever
			// was bound in the inspector; RefreshStatus toggles this one.
			ButtonCollider = FrameButton.GetComponent<BoxCollider>();

			// Runs after group and ButtonCollider are both set, since RefreshStatus reads both of
			// them.
			RefreshStatus();

			// The icon is switched off first, so a reused cell does not keep the icon from an
			// earlier group that had the event.
			BurningEventIcon.SetActive(false);
			if (true == isBurningEvent)
			{
				BurningEventIcon.SetActive(true);
			}
		}
		
		/// <summary>
		/// 상태 정보 갱신.
		/// </summary>
		public void RefreshStatus()
		{			
			// 상태 표시 오브젝트 리셋.
			StatusIdle.SetActive(false);
			// All four status objects are switched off first so exactly one stays on after the
			// checks below.
			StatusComplex.SetActive(false);
			StatusFull.SetActive(false);
			StatusMaintainance.SetActive(false);
            
            // 버튼 활성화.
			ButtonCollider.enabled = true;
			
			// 점검 상태 체크.
			if (group.IsInspect)
			{
				// Maintenance wins over load, and it is the only state that disables clicking.
				StatusMaintainance.SetActive(true);
				ButtonCollider.enabled = false;
				return;
			}
			
			// 혼잡도 체크.
			if (group.Connection >= group.MaxConnection)
			{
				// The cell stays clickable even when full; only its look changes.
				StatusFull.SetActive(true);
				return;
			}
			
			// Integer division: with MaxConnection 101 the busy threshold is 50. With
			// MaxConnection 0 any connection count counts as full above.
			if (group.Connection >= (group.MaxConnection / 2))
			{
				StatusComplex.SetActive(true);
				return;
			}
			
			StatusIdle.SetActive(true);
		}
		#endregion

		#region 상태 관리
		/// <summary>
		/// 선택 표시.
		/// </summary>
		/// <param name="select">선택 여부.</param>
		public void SetActive(bool select)
		{
		}
		#endregion
	}
}
