/*
 * Main guild menu panel. It holds the widgets for the info, member list, notice board and buff
 * tabs, and keeps the small state that drives them. ChangeTab records the current ETab and
 * switches the CUITab. LateUpdate reads that tab each frame, either to refresh buff cool-downs or
 * to rebuild the member list when the guild's sort frame has changed. SetNextDescType runs the
 * next-level buff description tween and remembers its state. Clear resets the member filter for
 * whichever layout the GuildReform flag selects.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NGuildMenu
{
    public class InfoGroup : MonoBehaviour
    {
        /// <summary>
        /// Uses NGUI colour tags. Example: string.Format(FormatMemberCount, 12, 30) gives
        /// "[EB6F0B]12[-][666666]/30[-]". Because the field is public and serialized, a value set
        /// in the inspector replaces this initializer.
        /// </summary>
        public string FormatMemberCount = "[EB6F0B]{0}[-][666666]/{1}[-]";

        static public readonly Vector3 POSITION_CLOSE_BTN = new Vector3(541, 299);

        /// <summary>
        /// Which members the list shows. Clear picks All in reform mode and Online otherwise.
        /// </summary>
        public enum EShowGuilderType
        {
            Offline,
            Online,
            All,
            Admin,
        }

        public CUIText MemberCount;
        public CUISprite Mark;
        public CUIButton EditMarkButton;
        public CUIText GuildName;
        public CUIText GuildNo;
        public CUIText DescText;
        public CUIButton EditDescButton;
        public CUIButton SearchButton;
        public CUIListNew GuilderList;
        public CUIButton EditListButton;
        public CUIButton OfflineButton;
        public CUIButton OnlineButton;

        // 길드 레벨
        public CUIText GuildLevel;
        // 길드 포인트
        public CUIText GuildPoint;
        // 길드 순위
        public CUIText GuildRanking;
        // 길드 마스터
        public CUIText GuildMasterName;
        // 경험치 슬라이드
        public CUISlider GuildExpSlider;
        // 최대 경험치 수치
        public CUIText CurrentMaxExp;


        public GameObject EditListNewMark;
        public GameObject GuildDescEmptySet;

        public CUITab Tab;
        public CUIButton ConditionButton;
        public CUIButton DestroyButton;
        public CUIButton ExitButton;

        // 정보탭 - 포인트/가입요청기간
        public GameObject PointLabelObj;
        public GameObject RequestTimeLabelObj;

        public CUIText InfoGuilderCount;
        public CUIText InfoGuildLevel;

        public GameObject ReformCategoryLine_AllAdmin;
        public GameObject ReformCategoryLine_Join;

        public GameObject CategoryLine; // 다음 레벨 버튼 출력 시, 사용되는 구분 라인

        public GameObject ReformGuilderListFrame_AllAdmin;
        public GameObject GuilderListFrame;
        public GameObject ReformGuilderListFrame_Join;

        // 만료시간/관리등급
        public GameObject WhisperLabelObj;
        public GameObject AdminLabelObj;

        /// <summary>
        /// Starts at the enum default, Online (0), so a first ChangeTab(ETab.Online) returns early
        /// without calling Tab.Change.
        /// </summary>
        private ETab tabType;

        /// <summary>
        /// Each value's ordinal goes straight to Tab.Change, so this order must match the tab order
        /// in Tab: Online is 0 and ReformJoin is 7.
        /// </summary>
        public enum ETab
        {
            Online,
            Overall,
            Join,
            ReformOverAll,
            ReformSkill,
            ReformNoticeBoard,
            ReformAdmin,
            ReformJoin,
        }

        public int BuffPage { get; set; }
        public int FocusBuffIndex { get; set; }
        public int CanUseBuffPoint { get; set; }

        public CUIButton Reform_ConditionButton;
        public CUIButton Reform_DestroyButton;
        public CUIButton Reform_ExitButton;


		public CUIButton Reform_StrongHoldButton;
		public CUIButton Reform_AttdanceButton;
		public CUIButton Reform_PartyButton;

        public GameObject ReformDescription;
        public GameObject Description;
        
        public CUIText ReformDescText;
        public CUIButton ReformEditDescButton;
        public GameObject ReformGuildDescEmptySet;

        public GameObject InfoGuilderCountObj;
        public GameObject InfoGuildLevelObj;
        
        public CUIButton Notice_WriteButton;
        public CUIListNew NoticeList;
        public GameObject NoticeTitleDesc;

        /// <summary>
        /// Only the non-reform path of Clear resets this to false; in reform mode it keeps its
        /// previous value.
        /// </summary>
        public bool ShowOffline { get; set; }
        public EShowGuilderType ShowGuilderType { get; set; }

        /// <summary>
        /// Resets only the member filter. Tab, buff and description state are left as they are.
        /// </summary>
        public void Clear()
        {
            bool isReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isReform)
            {
                ShowGuilderType = EShowGuilderType.All;
            }
            else
            {
                ShowGuilderType = EShowGuilderType.Online;
                ShowOffline = false;
            }
        }

        public ETab TabType
        {
            get { return tabType; }
        }

        /// <summary>
        /// A repeat of the current tab does nothing, so Tab.Change runs only on a real switch.
        /// </summary>
        public void ChangeTab(ETab tabType)
        {
            if (this.tabType == tabType)
                return;
            this.tabType = tabType;
            Tab.Change(((int)tabType));
        }

        /// <summary>
        /// Values passed to SetNextDescType. Only OpenMoving, CloseMoving and Close trigger widget
        /// calls there; Open is only recorded.
        /// </summary>
        public enum ENextDescType
        {
            Open,
            OpenMoving,
            Close,
            CloseMoving,
        }

        public GameObject CategoryBackground;
        public GameObject FrameList;

        public GameObject GuildBuff;
        public CUIButton UseBuffButton;
        public CUIButton UseBuffDummyButton;

        public CUIText   BuffPoint;
        public CUIText   UseBuffCount;
        public CUIText   CoolTimeBuff;
        public CUISprite AlramImg;
        public CUIButton LeftArrow;
        public CUIButton RightArrow;

        public List<BuffIcon> IconList;


        public CUIListNew         DescriptionList;
        public CUIListNew         NextDescriptionList;
        public TweenPosition      NextDescMoveAnim;
        public UISprite           IconSprite;
        public CUIText            BuffName;
        public CUIText            BuffType;
        public CUIText            BuffLevel;
        public CUIButton          CheckNextLevelButton;
        public CUIButton          CheckNextLevelDummyButton;

        public CUIButton          BuyBuff;
        public CUIButton          BuyBuffDummy;

        public CUIButton          LevelUpBuff;
        public CUIButton          LevelUpBuffDummy;

        /// <summary>
        /// Starts as Close; GetNextDescType returns it unchanged until SetNextDescType is called.
        /// </summary>
        ENextDescType nextDescType = ENextDescType.Close;

        public ENextDescType GetNextDescType()
        {
            return nextDescType;
        }

        /// <summary>
        /// The new value is stored after the branch for every input, including Open, which runs no
        /// widget calls.
        /// </summary>
        public void SetNextDescType(ENextDescType nextDescType)
        {
             if(nextDescType == ENextDescType.OpenMoving)
            {
                // Each opening turns the spring off, resets the position and sorts the entries, so
                // the panel always starts from a freshly ordered list in its reset position.
                NextDescMoveAnim.PlayForward();
                NextDescriptionList.Enable();
                NextDescriptionList.ScrollView.DisableSpring();
                NextDescriptionList.ResetPosition();
                NextDescriptionList.Sort();
                CheckNextLevelButton.SetState(true, true);
            }
            else if (nextDescType == ENextDescType.CloseMoving)
            {
                // Closing only reverses the tween and turns the button off. The next-level list
                // stays enabled until Close is set.
                NextDescMoveAnim.PlayReverse();
                CheckNextLevelButton.SetState(false, true);
            }
            else if (nextDescType == ENextDescType.Close)
            {
                // Close resets both description lists and disables the next-level one, so the
                // OpenMoving branch has to enable it again, which it does.
                DescriptionList.ScrollView.DisableSpring();
                DescriptionList.ResetPosition();
                NextDescriptionList.ScrollView.DisableSpring();
                NextDescriptionList.ResetPosition();
                NextDescriptionList.Disable();
            }
            this.nextDescType = nextDescType;
        }

        public GameObject NoticeSearching;

        public void SetNoticeSearching(bool isActive)
        {
            NoticeSearching.SetActive(isActive);
        }

        /// <summary>
        /// Runs every frame after Update and returns at once when the user has no guild.
        /// </summary>
        public void LateUpdate()
        {
            var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (guild == null)
                return;

            bool isReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isReform)
            {
                // While the skill tab is open, buff cool-down icons are refreshed every frame.
                if(tabType == ETab.ReformSkill)
                {
                    NGameProcess.NField.NFunction.GuildBuff.SetIconCoolTime();
                }
            
                // In reform mode only the admin and overall tabs go on to the member list check;
                // in the older layout every tab does.
                if (TabType != ETab.ReformAdmin && TabType != ETab.ReformOverAll)
                    return;
            }
            
            var field = NGameObject.NObject.Static.Instance.Field;
            // The list is rebuilt only when the field's LastSortFrame differs from the guild's
            // SortFrame, so an unchanged guild costs one comparison per frame.
            if (field.Guild.LastSortFrame == guild.SortFrame)
                return;

            NGameProcess.NField.NFunction.Guild.RefreshGuilderList();
        }

        public UISprite RenderQueueObject;
        public CUIPackedSprite LevelUpEffect;
    }
}
