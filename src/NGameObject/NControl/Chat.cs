/*
 * Drives the chat window. It holds the scene widgets for the message list, input box, tabs,
 * whisper, macro and user-search panels, plus the small amount of state they share.
 * InputBoxDefaultMessage picks the tab label, placeholder text and colors from TapType and the
 * player's party, guild or whisper target, and decides whether the input box accepts taps. It then
 * calls InputBoxDefaultMessagePositionSetting to place the typed text after the label.
 * SendMessageCheck rate-limits sends through SendMessageTime, SendMessageCount and
 * ChatPenaltyTime, which Awake first sets to the current server time. LateUpdate polls the
 * connected channel to refresh the channel label, and hides the new-message button once the list
 * is scrolled to the bottom.
 */
using Logic;
using Logic.NFeature;
using Logic.NProtocol;
using NBase.NObject;
using NGameObject.NControl.NChat;
using NGameProcess.NField;
using NGameProcess.NField.NFunction.NChat;
using Swift.Infra.Basis;
using Swift.Infra.Clock;
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
using Type = NGameObject.NControl.NChat.Type;

namespace NGameObject.NControl
{
    public class Chat : IControl
    {
        public UnityEngine.GameObject ChatObject;

        public UnityEngine.GameObject QuickChatObject;

        public CUIButton BtnClose;

        public CUIButton BtnClear;

        public CUIButton BtnChannel;

        public CUIButton BtnNewMessage;

        public CUIButton BtnSelectFriend;

        public CUIButton BtnMacro;

        public CUIButton BtnSendMacro;

        public CUITab Tab;

        public CUIListNew ChatList;

        public CUIButton BtnInputBox;

        public CUISprite TabIcon;

        public CUIText TextTabDefault;

        public CUIText TextInputDefault;

        public CUIText TextChannelInfo;

        public UnityEngine.GameObject WhisperPopup;

        public UnityEngine.GameObject WhisperInputBlock;

        public UnityEngine.GameObject EmptyFriend;

        public CUIListNew FriendList;

        public UIScrollView MessageView;

        public CUIText TextMessage;

        public QuickChat QuickChat;

        public UnityEngine.GameObject GuildMessage;

        public UnityEngine.GameObject Macro;

        public CUIButton BtnFindUser;

        public UserSearch UserSearch;

        public UserSearchFail UserSearchFail;

        public UserSearchSuccess UserSearchSuccess;

        public bool MaxMessageLengthFlag;

        /// <summary>
        /// Number of sends counted in the current MaxSendSec window; SendMessageCheck resets it to
        /// 1 whenever a new window starts.
        /// </summary>
        public int SendMessageCount;

        /// <summary>
        /// Last channel index written to TextChannelInfo. It starts at 0, so LateUpdate writes the
        /// label only once the connected index differs from it.
        /// </summary>
        private ushort ChannelIndex;

        private float InitMessage;

        private bool isKeyboardOpen;

        public int listCapacity = 50;

        public int MaxMessageLength = 36;

        /// <summary>
        /// Length of the send penalty in minutes, applied once MaxSendCount sends fall inside one
        /// MaxSendSec window.
        /// </summary>
        public int AddPenaltyMin = 3;

        private int MaxSendCount = 3;

        private int MaxSendSec = 6;

        /// <summary>
        /// Sends are refused while the server local time is at or before this moment.
        /// </summary>
        public DateTime ChatPenaltyTime;

        /// <summary>
        /// Start of the current rate-limit window.
        /// </summary>
        public DateTime SendMessageTime;

        public Macro Macro1;

        public Macro Macro2;

        public Macro Macro3;

        public Macro Macro4;

        public Macro Macro5;

        [HideInInspector]
        public Macro SelectedMacro;

        [HideInInspector]
        public Macro SelectedMacroIndex;

        private int MessageMoveSize = 715;

        private ChatDataTree chatDataTree = new ChatDataTree();

        /// <summary>
        /// Message handlers keyed by list item type; GetStrategy reads them without adding entries.
        /// </summary>
        private Dictionary<ChatListItem.EType, IMessage> strategyTree = new Dictionary<ChatListItem.EType, IMessage>();

        public bool IsKeyboardOpen
        {
            get
            {
                return this.isKeyboardOpen;
            }
        }

        /// <summary>
        /// Declared with new, so it hides an inherited Height. LateUpdate uses it as the full
        /// content height when judging whether the list is scrolled to the bottom.
        /// </summary>
        public new float Height { get; set; }

        public ChatDataTree ChatDataTree
        {
            get
            {
                return this.chatDataTree;
            }
        }

        public Type TapType { get; set; }

        public bool selectWhisper { get; set; }

        public string selectWhisperName { get; set; }

        public ulong recvCharNo { get; set; }

        public Dictionary<NGameObject.NControl.NChat.ChatListItem.EType, IMessage> StrategyTree 
        {
            get { return this.strategyTree; }
        }

        /// <summary>
        /// Registers BtnClose on the back-button stack.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnClose);
        }

        public override void SetTutorial()
        {
        }

        /// <summary>
        /// Whisper mode swaps the channel button for the friend picker; any other mode restores the
        /// channel button.
        /// </summary>
        public void ShowWhisper(bool open)
        {
            if (open)
            {
                this.BtnChannel.gameObject.SetActive(false);
                this.BtnSelectFriend.gameObject.SetActive(true);
            }
            else
            {
                this.BtnChannel.gameObject.SetActive(true);
                this.BtnSelectFriend.gameObject.SetActive(false);
            }
        }

        public void SetEnable()
        {
            this.ChatObject.SetActive(true);
        }

        public void OnDisable()
        {
            // The null check uses Unity's object comparison, so it also skips a ChatObject that is
            // unassigned or already destroyed.
            if (null != this.ChatObject)
            {
                this.ChatObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys the GameObject of every row before clearing the list, so the list keeps no
        /// references to destroyed rows. Each row is assumed to be a ChatListItem.
        /// </summary>
        public void ListClear()
        {
            foreach (var item in this.ChatList.ListItem)
            {
                ChatListItem cItem = item.Item as ChatListItem;
                UnityEngine.Object.Destroy(cItem.gameObject);
            }
            this.ChatList.ListItem.Clear();
        }

        public void SetDisable()
        {
            this.ListClear();
        }

        public void ShowNewMessage()
        {
            this.BtnNewMessage.gameObject.SetActive(true);
        }

        public void CloseNewMessage()
        {
            this.BtnNewMessage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns null when no handler is registered for the type, because TryGetValue leaves the
        /// out value at its default.
        /// </summary>
        public IMessage GetStrategy(ChatListItem.EType type)
        {
            IMessage strategy;
            this.strategyTree.TryGetValue(type, out strategy);
            return strategy;
        }

        /// <summary>
        /// Starts from the All tab label, the generic input hint, the default color and an enabled
        /// input collider. Each branch then overrides only what differs, and disables the collider
        /// when the player cannot type in that tab.
        /// </summary>
        public void InputBoxDefaultMessage()
        {
            this.BtnInputBox.GetComponent<Collider>().enabled = true;
            string tabString = Language.Static.Instance.GetMessage("UI_Chat_TabDefault_All");
            string inputString = Language.Static.Instance.GetMessage("UI_Chat_Input_Default");
            Color tabColor = ChatListItem.FONT_DEFAULT_TAB;
            if (this.TapType == Type.General)
            {
                tabString = Language.Static.Instance.GetMessage("UI_Chat_TabDefault_General");
            }
            else if (this.TapType == Type.Whisper)
            {
                // The whisper tab keeps the label already shown, which holds the chosen whisper
                // target, and draws it in the active color.
                tabString = TextTabDefault.Label.text;
                inputString = string.Empty;
                tabColor = ChatListItem.FONT_ACTIVE_TAB;
                // With no target selected, the generic whisper label is shown and input stays
                // blocked until a target is picked.
                if (this.selectWhisper == false)
                {
                    tabString = Language.Static.Instance.GetMessage("UI_Chat_TabDefault_Whisper");
                    tabColor = ChatListItem.FONT_DEFAULT_TAB;
                    BtnInputBox.GetComponent<Collider>().enabled = false;
                }
            }
            else if (this.TapType == Type.Party)
            {
                // Without a party the tab shows its default label and input is blocked; with one
                // it shows the party label in the active color.
                Party player = Logic.Static.Entity.User.Property.Player.Party;
                if (player == null)
                {
                    tabString = Language.Static.Instance.GetMessage("UI_Chat_TabDefault_Party");
                    BtnInputBox.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    tabString = Language.Static.Instance.GetMessage("UI_Chat_TabIcon_Party");
                    tabColor = ChatListItem.FONT_ACTIVE_TAB;
                }

                inputString = string.Empty;
            }
            else if (this.TapType == Type.Guild)
            {
                // Same rule as the party tab, applied to guild membership.
                Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                if (guild == null)
                {
                    tabString = Language.Static.Instance.GetMessage("UI_Chat_TabDefault_Guild");
                    BtnInputBox.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    tabString = Language.Static.Instance.GetMessage("UI_Chat_TabIcon_Guild");
                    tabColor = ChatListItem.FONT_ACTIVE_TAB;
                }

                inputString = string.Empty;
            }
            else if (this.TapType == Type.System)
            {
                // The system tab is read-only, so input is always blocked here.
                this.BtnInputBox.GetComponent<Collider>().enabled = false;
                tabString = Language.Static.Instance.GetMessage("UI_Chat_TabDefault_System");
                inputString = string.Empty;
            }

            // Clears any typed text before the labels are redrawn.
            this.TextMessage.SetText(string.Empty);
            this.TextTabDefault.SetText(tabString);
            this.TextTabDefault.SetColor(tabColor);

            this.TextInputDefault.gameObject.SetActive(true);
            this.TextInputDefault.SetText(inputString);
            this.TextInputDefault.SetColor(tabColor);

            // Runs after the label text is set, because placement depends on the label's current
            // width.
            this.InputBoxDefaultMessagePositionSetting();
        }

        public void InputBoxDefaultMessagePositionSetting()
        {
            // Base x of the typed text. The tab label width is added unless the macro panel is
            // open. For a label 80 units wide the text sits at -427 + 80 = -347; with the macro
            // panel open it stays at -427.
            int textMessageX = -427;
            BoxCollider collider = this.BtnInputBox.GetComponent<Collider>() as BoxCollider;
            float size = collider.size.x - 20;
            size -= this.TextTabDefault.Label.width;

            int startX = this.TextTabDefault.Label.width;
            if(Macro.activeSelf == true)
            {
                startX = 0;
            }

            this.TextMessage.transform.localPosition = new UnityEngine.Vector3(textMessageX + startX, this.TextMessage.transform.localPosition.y, this.TextMessage.transform.localPosition.z);
        }

        public void SetMessage(string message)
        {
            this.TextMessage.SetText(message);
        }

        /// <summary>
        /// Returns true when a send is allowed. A send inside the window that started at
        /// SendMessageTime raises the count, and reaching MaxSendCount starts a penalty of
        /// AddPenaltyMin minutes. A send after the window closes starts a new window with a count
        /// of 1. With the defaults, sends at t, t+2 and t+4 give counts 1, 2 and 3, so the third is
        /// refused and sending is blocked until t+4 plus 3 minutes.
        /// </summary>
        public bool SendMessageCheck()
        {
            if (this.ChatPenaltyTime >= Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                return false;
            }

            DateTime deadLine = this.SendMessageTime.AddSeconds(this.MaxSendSec);
            // The window is inclusive: a send exactly MaxSendSec seconds after the window start
            // still counts toward it.
            if (deadLine >= Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                this.SendMessageCount++;
                if (this.SendMessageCount >= this.MaxSendCount)
                {
                    // The refused send is still counted; the count resets only when a later call
                    // finds the window expired.
                    this.ChatPenaltyTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddMinutes(this.AddPenaltyMin);
                    return false;
                }
            }
            else
            {
                this.SendMessageTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                this.SendMessageCount = 1;
            }

            return true;
        }

        private void Awake()
        {
            // Both times start at the current server time, so no penalty is pending and the first
            // sends count within a window opened here.
            this.ChatPenaltyTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            this.SendMessageTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
        }

        private void LateUpdate()
        {
            // Nothing is refreshed until a game server with a connected channel exists.
            if (Logic.Static.Entity.GameServer == null)
                return;

            if (Logic.Static.Entity.GameServer.ConnectedChannel == null)
                return;

            ushort channelIndex = Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex;

            if (channelIndex != this.ChannelIndex)
            {
                this.ChannelIndex = channelIndex;
                // The channel info template is formatted with the channel index as its first
                // argument.
                Language.BinaryFlyweight word = Language.Static.Instance.Container.SearchCode("UI_Chat_ChannelInfo");
                string channel = string.Format(word.Msg.Value, this.ChannelIndex);
                this.TextChannelInfo.SetText(channel.ToString());
            }

            // Checked only while the new-message button is showing.
            if (true == this.BtnNewMessage.gameObject.activeSelf)
            {
                // Scroll offset at which the last row is in view: content height minus the panel's
                // visible height, plus the list interval. For Height 1000, a view height of 400
                // and an interval of 10, the button hides once the scroll view's local y reaches
                // 610.
                float bottom = this.Height - this.ChatList.ScrollView.panel.GetViewSize().y + this.ChatList.Interval;
                if (bottom <= this.ChatList.ScrollView.transform.localPosition.y)
                {
                    this.CloseNewMessage();
                }
            }
        }
    }
}
