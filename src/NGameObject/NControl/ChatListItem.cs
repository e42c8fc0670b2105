/*
 * Unity components for the rows of a chat list, a friend list and a macro list. ChatListItem holds
 * three message variants: the player's own, other players' and system messages. SetType shows
 * exactly one of them and points Message at it, so list code can call Height, BottomHeight and
 * Sort through AMessage without knowing which variant it has. For own and others' messages, the
 * labels are filled first: SetData, plus SetMessageLabelSize or SetNameLabelSize, which store the
 * measured label widths. Sort then lays out the bubble from those stored widths. FriendListItem
 * switches between three visual frames, and Macro only holds references.
 */
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    namespace NChat
    {
        namespace NChatListItem
        {
            /// <summary>
            /// Common contract for the three message variants. Height is the row's main height and
            /// BottomHeight the extra invite-button height, which each variant stores in
            /// appendInviteBtnHeight.
            /// </summary>
            public abstract class AMessage : MonoBehaviour
            {
                public abstract int Height { get; }
                public abstract int BottomHeight { get; }
                public abstract void Initialize();
                public abstract void Sort();
            }

            public class MyMessage : AMessage
            {
                public UIBase.NComponent.CUISprite SpriteBox;
                public UIBase.NComponent.CUISprite TypeIcon;
                public UIBase.NComponent.CUIText TextMessage;
                public UIBase.NComponent.CUIText TextChannel;
                public UIBase.NComponent.CUIText TextTime;

                public UIBase.NComponent.CUIButton ShowItemButton;

                public bool IsMegaphone;

                /// <summary>
                /// Set only by SetMessageLabelSize and read by SetTypeNormal. It stays 0 if
                /// SetMessageLabelSize is never called.
                /// </summary>
                private int messageLabelSize;

                public int appendInviteBtnHeight = 0;

                private string channelText;

                /// <summary>
                /// Each width is reset to 2 before SetText and read back afterwards, so the stored
                /// size is whatever width the label reports for this text. SetData also writes
                /// TextMessage, so whichever call comes last decides the text shown.
                /// </summary>
                public void SetMessageLabelSize(string message)
                {
                    TextMessage.Label.width = 2;
                    TextMessage.SetText(message, true);
                    messageLabelSize = TextMessage.Label.width;
                }

                public override int Height
                {
                    get
                    {
                        // Bubble sprite height plus the time label's height. It depends on the
                        // sprite dimensions, so it reads correctly only after Sort has run
                        // SetTypeNormal.
                        return SpriteBox.Sprite.height + TextTime.Label.height;
                    }
                }
                public override int BottomHeight
                {
                    get
                    {
                        return appendInviteBtnHeight;
                    }
                }

                /// <summary>
                /// Sizes the bubble to the message label plus 40 units of padding, then places the
                /// type icon to the left of the message. The icon x is the message x minus the
                /// stored label width, minus the icon width, minus 6, minus another 40 when a
                /// channel is shown. Example: message x 0, label width 200, icon width 32, with a
                /// channel: 0 - 200 - 32 - 6 - 40 = -278. Without a channel it is -238.
                /// </summary>
                private void SetTypeNormal()
                {
                    int size = 40;
                    int commonSize = -6;

                    int containerWidth = TextMessage.Label.width + size;
                    int containerHeight = TextMessage.Label.height;

                    SpriteBox.Sprite.SetDimensions(containerWidth, containerHeight);

                    int channelSize = 0;
                    if (!TextChannel.Label.text.Equals(string.Empty))
                    {
                        // Only x is changed, to the fixed value 50. Its y and z stay as they are.
                        TextChannel.transform.localPosition = new Vector3(50f, TextChannel.transform.localPosition.y, TextChannel.transform.localPosition.z);
                        channelSize = 40;
                    }

                    int messageLabelSize = this.messageLabelSize;
                    // Uses the width stored by SetMessageLabelSize, not TextMessage's current
                    // width, so SetMessageLabelSize must run before Sort.
                    float typeIconTranceX = TextMessage.transform.localPosition.x - messageLabelSize - TypeIcon.Sprite.width + commonSize - channelSize;
                    TypeIcon.transform.localPosition = new Vector3(typeIconTranceX, TypeIcon.transform.localPosition.y, TypeIcon.transform.localPosition.z);
                }

                public override void Sort()
                {
                    SetTypeNormal();
                }

                public override void Initialize()
                {

                }

                /// <summary>
                /// The message and channel labels take the given colour, but the time label keeps
                /// its own colour.
                /// </summary>
                public void SetData(string message, string channel, string time, Color color)
                {
                    TextMessage.Label.width = 2;
                    TextMessage.SetText(message, true);
                    TextMessage.SetColor(color);

                    TextChannel.SetColor(color);
                    TextChannel.Label.width = 2;
                    channelText = channel;
                    TextChannel.SetText(channel, true);

                    TextTime.Label.width = 2;
                    TextTime.SetText(time, true);
                }

                /// <summary>
                /// Returns true and recolours the channel and message labels only when an item is
                /// attached. With null nothing changes and it returns false, so the caller can tell
                /// whether the item button applies.
                /// </summary>
                public bool SetShowItem(Logic.NFeature.Item showItem, Color color)
                {
                    if (showItem != null)
                    {
                        TextMessage.Label.supportEncoding = true;
                        TextChannel.SetColor(color);
                        TextMessage.SetColor(color);
                        return true;
                    }
                    return false;
                }
            }

            public class OthersMessage : AMessage
            {
                public UIBase.NComponent.CUISprite SpriteBox;
                public UIBase.NComponent.CUIText TextName;
                public UIBase.NComponent.CUIText TextMessage;
                public UIBase.NComponent.CUIText TextChannel;
                public UIBase.NComponent.CUIText TextTime;
                public UIBase.NComponent.CUISprite TypeIcon;
                public UIBase.NComponent.CUIButton BtnUserInfo;

                public GameObject GameObjInvite;
                public UIBase.NComponent.CUIButton BtnAccept;
                public UIBase.NComponent.CUIButton BtnRefuse;
                public UIBase.NComponent.CUIText TextSystemMessage;

                public UIBase.NComponent.CUIButton ShowItemButton;

                /// <summary>
                /// Each width is reset to 2 before SetText and read back afterwards, so the stored
                /// size is whatever width the label reports for this text. SetData also writes
                /// TextMessage, so whichever call comes last decides the text shown.
                /// </summary>
                public int InviteBtnWidth = 112;
                public int InviteBtnHeight = 38;

                public bool IsMegaphone;

                /// <summary>
                /// Both are set together by SetNameLabelSize and used by SetTypeNormal to offset
                /// everything that follows the sender name.
                /// </summary>
                private int nameLabelSize;

                private int typeIconWidth;

                public int appendInviteBtnHeight = 0;

                public override int Height
                {
                    get
                    {
                        // Bubble sprite height plus the time label's height. It depends on the
                        // sprite dimensions, so it reads correctly only after Sort has run
                        // SetTypeNormal.
                        return SpriteBox.Sprite.height + TextTime.Label.height;
                    }
                }
                public override int BottomHeight
                {
                    get
                    {
                        return appendInviteBtnHeight;
                    }
                }

                /// <summary>
                /// Lays out the bubble after the sender name and type icon. The name block width is
                /// nameLabelSize + 23 + typeIconWidth; for example 80 + 23 + 32 = 135. With a
                /// 300-wide message and the invite buttons hidden, the bubble is 300 + 40 + 135 =
                /// 475 wide. With the buttons shown it is 180 narrower, at 295, and raised by 5.
                /// </summary>
                private void SetTypeNormal()
                {
                    int size = 40;
                    int heightCorrection = 0;
                    int typeIconSize2 = 23;
                    int commonSize = 8;
                    int invalidBtnSize = 0;

                    // activeInHierarchy is false when any parent is inactive, so the invite
                    // adjustment applies only when the buttons are actually visible.
                    if (GameObjInvite.activeInHierarchy)
                    {
                        invalidBtnSize -= 180;

                        heightCorrection = 5;
                    }

                    int btnNameLength = nameLabelSize + typeIconSize2 + typeIconWidth;

                    int containerWidth = TextMessage.Label.width + size + btnNameLength + invalidBtnSize;
                    // The bubble grows by the invite button height, and the time label below is
                    // pushed down by the same amount.
                    int containerHeight = TextMessage.Label.height + appendInviteBtnHeight;

                    SpriteBox.Sprite.SetDimensions(containerWidth, containerHeight);

                    // The positions of the sprite, the invite group and the time label are shifted
                    // relative to their current values instead of being set to fixed values.
                    // Running Sort twice on the same row therefore moves them twice, so it should
                    // run once from the prefab's starting layout.
                    SpriteBox.Sprite.transform.localPosition =
                    new Vector3(SpriteBox.Sprite.transform.localPosition.x, SpriteBox.Sprite.transform.localPosition.y + heightCorrection
                                                                        , SpriteBox.Sprite.transform.localPosition.z);
                    GameObjInvite.transform.localPosition =
                    new Vector3(GameObjInvite.transform.localPosition.x + btnNameLength, GameObjInvite.transform.localPosition.y
                                                                        , GameObjInvite.transform.localPosition.z);
                    TextTime.transform.localPosition =
                    new Vector3(TextTime.transform.localPosition.x, TextTime.transform.localPosition.y
                                                               - appendInviteBtnHeight, TextTime.transform.localPosition.z);
                    int size1 = nameLabelSize;
                    float typeIconTrance = TextName.transform.localPosition.x + size1 + typeIconSize2;
                    // Continuing the example with the name at x 0: the icon sits at 0 + 80 + 23 =
                    // 103, and the message at 103 + 32 - 8 = 127, overlapping the icon's right
                    // edge by 8.
                    float messageTrance = typeIconTrance + typeIconWidth - commonSize;

                    TypeIcon.transform.localPosition =
                        new Vector3(typeIconTrance, TypeIcon.transform.localPosition.y, TypeIcon.transform.localPosition.z);
                    TextMessage.transform.localPosition =
                        new Vector3(messageTrance, TextMessage.transform.localPosition.y, TextMessage.transform.localPosition.z);
                    // The system text copies the message position, so whichever of the two labels
                    // SetOutputType leaves visible appears in the same place.
                    TextSystemMessage.transform.localPosition = TextMessage.transform.localPosition;
                }

                public override void Sort()
                {
                    SetTypeNormal();
                }

                public override void Initialize()
                {

                }

                /// <summary>
                /// Six types (party, friend, guild, elite and expedition invites, and
                /// AutomaticJoinPossbleParty) show TextSystemMessage. Every other type shows
                /// TextMessage. Exactly one of the two is active afterwards.
                /// </summary>
                public void SetOutputType(Type type)
                {
                    if (type == Type.PartyInvite || type == Type.FriendInvite || type == Type.GuildInvite || type == Type.EliteInvite
                        || type == Type.ExpeditionInvite || type == Type.AutomaticJoinPossbleParty)
                    {
                        TextMessage.gameObject.SetActive(false);
                        TextSystemMessage.gameObject.SetActive(true);
                    }
                    else
                    {
                        TextMessage.gameObject.SetActive(true);
                        TextSystemMessage.gameObject.SetActive(false);
                    }
                }

                /// <summary>
                /// Must be called before Sort, because SetTypeNormal reads both stored values.
                /// Otherwise they stay 0 and the icon and message start right after the name
                /// label's x plus 23. A typical icon width is ChatListItem.Type_Icon_Width, which
                /// is 32.
                /// </summary>
                public void SetNameLabelSize(string name, int typeIconWidth)
                {
                    TextName.Label.width = 2;
                    TextName.SetText(name, true);
                    nameLabelSize = TextName.Label.width;
                    this.typeIconWidth = typeIconWidth;
                }

                /// <summary>
                /// The same text goes into both TextMessage and TextSystemMessage, so a later
                /// SetOutputType can switch between them without setting the text again. The name
                /// text itself is set only by SetNameLabelSize; here it is only recoloured.
                /// </summary>
                public void SetData(string sender, string message, string channel, string time, Color color)
                {
                    TextName.SetColor(color);

                    TextMessage.Label.width = 2;
                    TextMessage.SetText(message, true);
                    TextMessage.SetColor(color);

                    TextSystemMessage.Label.width = 2;
                    TextSystemMessage.SetText(message, true);
                    TextSystemMessage.SetColor(color);

                    TextChannel.SetColor(color);
                    TextChannel.Label.width = 2;
                    TextChannel.SetText(channel, true);

                    TextTime.Label.width = 2;
                    TextTime.SetText(time, true);
                }

                /// <summary>
                /// Returns true and recolours the name and message labels only when an item is
                /// attached. With null nothing changes and it returns false, so the caller can tell
                /// whether the item button applies.
                /// </summary>
                public bool SetShowItem(Logic.NFeature.Item showItem, Color color)
                {
                    if (showItem != null)
                    {
                        TextMessage.Label.supportEncoding = true;
                        TextName.SetColor(color);
                        TextMessage.SetColor(color);
                        return true;
                    }
                    return false;
                }
            }

            public class SystemMessage : AMessage
            {
                public UIBase.NComponent.CUIText TextMessage;
                public int appendInviteBtnHeight = 0;
        
                public override int Height
                {
                    get
                    {
                        // A system message has no bubble or time label, so its height is just the
                        // message label's height. Its Sort does nothing.
                        return TextMessage.Label.height;
                    }
                }
                public override int BottomHeight
                {
                    get
                    {
                        return appendInviteBtnHeight;
                    }
                }

                public override void Sort()
                {
                    
                }

                public override void Initialize()
                {

                }

                public void SetData(string message)
                {
                    TextMessage.Label.width = 2;
                    TextMessage.SetText(message, true);
                }
            }
        }

        /// <summary>
        /// A list row that wraps the three message variants. The properties below hold per-message
        /// values alongside the row, such as its type, sender and invite identifiers.
        /// </summary>
        public class ChatListItem : UIListItem
        {
            public enum EType
            {
                MyMessage,
                OthersMessage,
                SystemMessage,
            }

            public NChatListItem.MyMessage MyMessage;
            public NChatListItem.OthersMessage OthersMessage;
            public NChatListItem.SystemMessage SystemMessage;

            private EType uiType;
            [HideInInspector]
            public NChatListItem.AMessage Message;

            /// <summary>
            /// Color32 values from 0 to 255 are converted to Color channels from 0 to 1 when these
            /// fields are assigned.
            /// </summary>
            public static readonly Color FONT_NORMAL            = new Color32(220, 219, 217, 255);
            public static readonly Color FONT_WHISPER           = new Color32( 38, 255,   9, 255);
            public static readonly Color FONT_PARTY             = new Color32(237, 197, 247, 255);            
            public static readonly Color FONT_GUILD             = new Color32(126, 227, 246, 255);
            public static readonly Color FONT_DEFAULT_TAB       = new Color32(210, 0, 214, 255);
            public static readonly Color FONT_ACTIVE_TAB        = new Color(0f, 0f, 0f, 255f);
            public uint DataDictionaryKey { get; set; }
            public Type  Type { get; set; }      // 메시지 타입
            public ulong CharNo { get; set; }           // 캐릭 No
            public uint AgentHandle { get; set; }       // 상대방 월드 핸들
            public System.DateTime ReceiveTime { get; set; }   // 메시지 받은 시간

            public ulong  GuildNo { get; set; }
            public uint   WorldHandle { get; set; }
            public uint   WorldFrame { get; set; }
            public ushort ToInfraIndex { get; set; }

            public int EliteIndex { get; set; }

            public uint PartyFrame { get; set; }

            public int ExpeditionIndex { get; set; }
            public int ExpeditionModeIndex { get; set; }
            public long ExpeditionNo { get; set; }
            public ushort ExpeditionToInfraIndex { get; set; }

            public int ThemaDungeonIndex { get; set; }
            public int ThemaDungeonModeIndex { get; set; }
            public long ThemaDungeonNo { get; set; }
            public ushort ThemaDungeonToInfraIndex { get; set; }

            public static readonly int Type_Icon_Width = 32;

            /// <summary>
            /// First hides all three variants, then shows the chosen one and assigns Message. If
            /// the value matches none of the three branches, every variant stays hidden and Message
            /// keeps its previous reference.
            /// </summary>
            public void SetType(EType type)
            {
                uiType = type;

                MyMessage.gameObject.SetActive(false);
                OthersMessage.gameObject.SetActive(false);
                SystemMessage.gameObject.SetActive(false);

                if (type == EType.MyMessage)
                {
                    Message = MyMessage;
                    MyMessage.gameObject.SetActive(true);
                }
                else if (type == EType.OthersMessage)
                {
                    Message = OthersMessage;
                    OthersMessage.gameObject.SetActive(true);
                }
                else if (type == EType.SystemMessage)
                {
                    Message = SystemMessage;
                    SystemMessage.gameObject.SetActive(true);
                }
            }

            public EType UIType
            {
                get
                {
                    return uiType;
                }
            }
        }        
    }

    namespace NChat
    {
        /// <summary>
        /// Each frame method shows one background and one name label and hides the others.
        /// DefaultFrame shows DefaultObject with TextUserName, DefaultFrame2 shows DefaultObject2
        /// with TextUserName2, and EnableFrame shows EnableObject with TextUserName.
        /// </summary>
        public class FriendListItem : UIListItem
        {
            public GameObject EnableObject;
            public GameObject DefaultObject;
            public GameObject DefaultObject2;

            public UIBase.NComponent.CUIText TextUserName;
            public UIBase.NComponent.CUIText TextUserName2;

            public UIBase.NComponent.CUIButton BtnFriend;

            public ulong charNo { get; set; }
            public int FriendListType { get; set; }

            public void DefaultFrame()
            {
                EnableObject.SetActive(false);
                DefaultObject.SetActive(true);
                TextUserName.SetActive(true);
                DefaultObject2.SetActive(false);
                TextUserName2.SetActive(false);
            }
            public void DefaultFrame2()
            {
                EnableObject.SetActive(false);
                DefaultObject.SetActive(false);
                TextUserName.SetActive(false);
                DefaultObject2.SetActive(true);
                TextUserName2.SetActive(true);
            }
            public void EnableFrame()
            {
                EnableObject.SetActive(true);
                DefaultObject.SetActive(false);
                TextUserName.SetActive(false);
                // This later SetActive(true) overrides the false just before it, so TextUserName
                // ends up visible. DefaultObject2 is not touched here and keeps whatever state the
                // previous frame call left.
                TextUserName.SetActive(true);
                TextUserName2.SetActive(false);
            }
        }

        /// <summary>
        /// Holds references to the button and text components of one macro row, plus its index. It
        /// has no behaviour of its own.
        /// </summary>
        public  class Macro : MonoBehaviour
        {
            public UIBase.NComponent.CUIButton ButtonIndex;
            public UIBase.NComponent.CUIButton ButtonMessage;
            public UIBase.NComponent.CUIText IndexName;
            public UIBase.NComponent.CUIText Message;
            public int index;
        }
    }
}
