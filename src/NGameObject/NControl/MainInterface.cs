/*
 * Holds the references for the main in-game HUD, all assigned from the scene. These cover
 * containers, side panels, gauges, timers, alarms, map and channel labels, exit and game-center
 * buttons, and screen effects. The class's own logic is limited to Awake. Awake fills in the
 * control, menu and status containers when they were left unassigned, then builds the buff
 * container.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using Logic.NTable;
using Swift;
using Logic;
using NGameObject.NControl.NMainInterface;
using Logic.NTable.NFlyweight;
using NGameObject.NObject.NField.NControl;

namespace NGameObject.NControl
{
	public class MainInterface : IControl {
		public bool BeautyShopSkip;

		public AnchorRoot AnchorRootMain;
		public AnchorRoot AnchorRootSub;

		public ControlContainer ControlContainer;
		public MenuContainer MenuContainer;
		public StatusContainer StatusContainer;
		public MapDescriptor MapDescriptor;
		
		public BuffContainer BuffContainer;
        public BuffPanel BuffPanel;
        public HotTimePanel HotTimePanel;
		
		public SidePanelContainer SidePanelContainer;
		public QuestPanel QuestPanel;
		public PartyPanel PartyPanel;
		public NetPyramidPanel NetPyramidPanel;
		public MiniDungeonPanel MiniDungeonPanel;
		public ChattingPanel ChattingPanel;

		public BossGauge BossGauge;
		public StarforceGauge StarforceGauge;
		
		public ExpeditionNotify ExpeditionNotify;
		public ExpeditionTimer ExpeditionTimer;
		public QuickEquip QuickEquip;
        public QuickSkillSet QuickSkillSet;

		public MaintenanceAlarm MaintenanceAlarm;

		public ExpeditionTimer MulungDojoTimer;
		public GuildBanquetTimer GuildBanquetTimer;

		public QuestDungeonPanel QuestDungeonPanel;
		
		public CUIButton MapButton;
		public object MapNameFlyweight;
		public CUIText MapName;
		public CUIText Channel;
		public CUIButton EliteExitButton;
		public CUIButton ExpeditionRankingButton;
		public CUIButton ExpeditionExitButton;
		public CUIButton MiniDungeonExitButton;
		public CUIButton TutorialSkipButton;

		public CUIScreenEffect FinishEffect;
		public CUIPackedSprite ZakumStart;
		public CUIPackedSprite ZakumFinish;
		public CUIScreenEffect SceneEffect;

		public LineChat LineChat;
		public NMainInterface.MegaphoneBanner MegaphoneBanner;

		public UIAnchor LeftBottomAnchor;
		public UIAnchor RightTopAnchor;
		
		public GameObject ZakumEntrance;
		public CUIButton ZakumEntranceButton;
		public QuestAlarm QuestAlarm;
		public MiniDungeonInGameBuyBuff MiniDungeonInGameBuyBuff;
		public PartyAlarm PartyAlarm;
		public DutyAlarm DutyAlarm;
		public HotTimeAlarm HotTimeAlarm;
		public NMainInterface.FeverBuff FeverBuff;
		public Support Support;
		public CUIButton AppleGameCenter;
		public GameObject GoogleGameCenter;
		public CUIButton GoogleGameCenterConnected;
		public CUIButton GoogleGameCenterDisconnected;

		public const float EFFECT_START_RATIO = 0.3f;

		[HideInInspector]
		public const int PANEL_BUTTON_POSITION_Y_0 = 0;
		[HideInInspector]
		public const int PANEL_BUTTON_POSITION_Y_1 = -50;

		public CUISprite PingIconSprite;
		public CUIText TextPing;

		public GameObject BuffDarkness;
		public CUIButton BtnQuickStat;

		public GameObject ComboPrefab;
		public GameObject ComboDummy;
		public Combo Combo;
		public DeviceStatus DeviceStatus;

		/// <summary>
		/// Left empty, so this HUD pushes no button onto the back-button stack.
		/// </summary>
		public override void SetBackButton() {
		}

		private void Awake() {
			// Each of these three falls back to GetComponent on this GameObject only when the
			// inspector left it null; if no such component is present, the field stays null.
			if (ControlContainer == null)
				ControlContainer = GetComponent<ControlContainer>();

			if (MenuContainer == null)
				MenuContainer = GetComponent<MenuContainer>();

			if (StatusContainer == null)
				StatusContainer = GetComponent<StatusContainer>();

            // BuffContainer has no such fallback, so it must be assigned before Awake calls Build
            // on it.
            BuffContainer.Build();
		}
	}

}
