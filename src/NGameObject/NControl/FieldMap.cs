namespace NGameObject.NControl
{
	using UnityEngine;
	
	using NGameObject.NControl.NFieldMap;
	
	using UIBase.NComponent;
	
	/// <summary>
	/// 월드맵의 UI(텍스트, 버튼 등)를 관리하는 NControl
	/// </summary>
	public class FieldMap : IControl
	{
		/// <summary>
		/// 월드맵 판의 원본 텍스쳐 크기
		/// </summary>
		public const int MAP_TEXTURE_WIDTH = 760;
		/// <summary>
		/// 월드맵 판의 원본 텍스쳐 크기
		/// </summary>
		public const int MAP_TEXTURE_HEIGHT = 516;
		
		/// <summary>
		/// 출력되지 않은 미해결 퀘스트의 아이콘 스프라이트명
		/// </summary>
		public const string AVAILABLE_QUEST_ICON = "wm_iconbar_icon02";
		/// <summary>
		/// 진행중인 기본 퀘스트의 아이콘 스프라이트명
		/// </summary>
		public const string PROGRESS_QUEST_ICON = "wm_iconbar_icon03";
		/// <summary>
		/// 완료된 기본 퀘스트의 아이콘 스프라이트명
		/// </summary>
		public const string COMPLETE_QUEST_ICON = "wm_iconbar_icon04";
		/// <summary>
		/// 자신의 파티원 목록을 보여주는 파티 리스트의 아이콘 스프라이트명
		/// </summary>
		public const string PARTY_ICON = "wm_iconbar_icon05";
		/// <summary>
		/// 친구의 월드가 표시되는 친구 팔로우 아이콘 스프라이트명
		/// </summary>
		public const string FRIEND_ICON = "wm_iconbar_icon06";
		/// <summary>
		/// 길드원의 월드가 표시되는 길드 팔로우 아이템 스프라이트명
		/// </summary>
		public const string GUILD_ICON = "wm_iconbar_icon07";
		/// <summary>
		/// 별의 군주 필드에 표시되는 아이콘 스프라이트명
		/// </summary>
		public const string STARFORCE_FIELD_ICON = "wm_iconbar_icon08";
		
		/// <summary>
		/// 필드맵의 명칭을 표시하는 라벨
		/// </summary>
		public CUIText Title;
		
		/// <summary>
		/// 다른 채널로 이동하기 위하여 채널이주 NControl을 활성화 하는 버튼
		/// </summary>
		public CUIButton SelectChannelButton;
		/// <summary>
		/// 월드맵 이동중이라는 알림 표시 라벨
		/// </summary>
		public CUIText ConnectingChannel;
		/// <summary>
		/// 월드맵 이동중 라벨 내부에서 회전하는 화살표
		/// </summary>
		public CUIAnimation Arrow;
		/// <summary>
		/// 월드맵 창을 닫는 버튼
		/// </summary>
		public CUIButton CloseButton;
		/// <summary>
		/// 현재 채널 정보, 필드맵의 세부 정보, 이동 경로, 파티원 목록, 퀘스트 목록, 편의 기능 등 여러 기능을 사용하기 위해 버튼을 표시하는 NPointContainer
		/// </summary>
		public PointContainer PointContainer;
		/// <summary>
		/// PointContainer의 각 버튼 사이에 이동 경로를 할당하는 버튼들을 나타내는 LineContainer
		/// </summary>
		public LineContainer LineContainer;
		/// <summary>
		/// 실제 이미지가 그려지는 배경 텍스쳐
		/// </summary>
		public CUITexture Map;
		/// <summary>
		/// 현재 선택된 월드의 정보 창
		/// </summary>
		public GameObject WorldInfo;
		
		/// <summary>
		/// 월드의 명칭을 표시하는 라벨
		/// </summary>
		public CUIText WorldName;
		/// <summary>
		/// 현재 캐릭터가 해당 월드에 입장 가능한 레벨을 표시하는 라벨
		/// </summary>
		public CUIText RequiredLevel;
		/// <summary>
		/// 해당 월드가 포함된 월드 집합체의 명칭을 표시하는 라벨
		/// </summary>
		public CUIText WorldGroupName;

		/// <summary>
		/// 월드 정보 창을 닫는 버튼
		/// </summary>
		public CUIButton WorldMapButton;
		/// <summary>
		/// 월드 정보 창과 파티원 리스트 창을 전환하기 위한 버튼
		/// </summary>
		public CUIButton RoadMapButton;
		/// <summary>
		/// 자동이동 NControl을 활성화 하는 버튼
		/// </summary>
		public CUIButton AutoMoveButton;
		/// <summary>
		/// Unity 에디터상에서 AutoMoveButton, PartyRefreshButton의 위치를 알려주는 서포트 변수
		/// </summary>
		public GameObject AutoMoveButtonDummy;
		/// <summary>
		/// 월드맵 이동을 수행하는 버튼
		/// </summary>
		public CUIButton TeleportButton;
		
		/// <summary>
		/// 현재 월드맵의 월드명과 채널명을 보여주는 목록 컨테이너
		/// </summary>
		public CUIListNew NavigationList;
		/// <summary>
		/// 월드맵 목록이 없을때 표시되는 안내문
		/// </summary>
		public GameObject NavigationListEmptySet;
		
		/// <summary>
		/// 추가 편의기능 버튼의 2번째 탭
		/// </summary>
		public CUITab LeftTab;
		/// <summary>
		/// 월드맵 필드 정보 세부 창을 보여줄 버튼
		/// </summary>
		public CUIButton DetailButton;
		/// <summary>
		/// 월드맵상의 출력되지 않은 퀘스트 목록을 보여줄 버튼
		/// </summary>
		public CUIButton AvailableQuestButton;
		/// <summary>
		/// 월드맵상의 진행중인 기본 퀘스트 목록을 보여줄 버튼
		/// </summary>
		public CUIButton ProgressQuestButton;
		/// <summary>
		/// 월드맵상의 완료된 기본 퀘스트 목록을 보여줄 버튼
		/// </summary>
		public CUIButton CompleteQuestButton;
		/// <summary>
		/// 자신의 파티원 목록을 보여줄 버튼
		/// </summary>
		public CUIButton PartyButton;
		/// <summary>
		/// 친구의 월드가 표시된 친구 팔로우 버튼
		/// </summary>
		public CUIButton FriendButton;
		/// <summary>
		/// 길드원의 정보가 표시된 길드 팔로우 버튼
		/// </summary>
		public CUIButton GuildButton;
		/// <summary>
		/// 월드맵상의 별의 군주 필드를 표시하는 아이콘
		/// </summary>
		public CUIButton StarForceFieldButton;
		
		/// <summary>
		/// 직접 선택한 입장 목록을 제어하는 NControl
		/// </summary>
		public NavigationPopup ManuallyPopup;
		/// <summary>
		/// 자동으로 순회할 입장 목록을 제어하는 NControl
		/// </summary>
		public NavigationPopup AutoPopup;
		
		/// <summary>
		/// 파티원 목록과 버튼 등을 묶기 위한 빈 게임오브젝트
		/// </summary>
		public GameObject PartyListPopupObject;
		/// <summary>
		/// 길드와 파티 정보를 제어하는 NControl
		/// </summary>
		public PartyListPopup PartyListPopup;
		/// <summary>
		/// NControl을 제어하기위한 닫기 버튼
		/// </summary>
		public CUIButton PartyListClose;
		/// <summary>
		/// 파티와 길드의 표시 기능을 전환하기 위한 버튼 탭
		/// </summary>
		public PartyTabText PartyTabText;
		
		/// <summary>
		/// 파티 관계를 맺기 위한 버튼 제어 NControl
		/// </summary>
		public PartyMenuControl PartyMenuControl;
		/// <summary>
		/// 파티원들에게 파티 요청을 보내는 버튼
		/// </summary>
		public CUIButton PartyRequest;
		/// <summary>
		/// 파티 목록을 갱신하는 버튼
		/// </summary>
		public CUIButton PartyRefresh;

		/// <summary>
		/// The back button acts the same as pressing CloseButton.
		/// </summary>
		public override void SetBackButton()
		{
			StackBackButton.Push(this.CloseButton);
		}
		
		public override void SetTutorial()
		{
		}
	}
}
