/*
 * Unity components for the user search pop-ups: the nickname input panel, the failure notice and
 * the result panel. SelectUserData is a plain holder for the chosen character's number, handle and
 * name. Each panel's Open activates its GameObject and pushes one of its buttons onto
 * StackBackButton, while Close deactivates it and makes no StackBackButton call. The result
 * panel's Close also frees the loaded texture and destroys the shown creature, and its paired
 * Enable and Disable methods show one of two buttons per action.
 */
using UnityEngine;

namespace NGameObject.NControl.NChat
{
    public class UserSearch : MonoBehaviour
    {
        public UIBase.NComponent.CUIButton BtnConfirm;
        public UIBase.NComponent.CUIButton BtnCancel;
        public UIBase.NComponent.CUIButton BtnInputBox;

        public UIBase.NComponent.CUIText TextNickName;
        /// <summary>
        /// The limit is exposed read-only through MaxMessageLength; nothing in this class checks
        /// input against it.
        /// </summary>
        private int maxMessageLength = 30;
        public int MaxMessageLength { get { return maxMessageLength; } }
        
        /// <summary>
        /// Settable by other code; this class neither reads nor writes it.
        /// </summary>
        public bool MaxMessageLengthFlag { get; set; }
        public string NickNameValue { get; set; }

        /// <summary>
        /// Opening clears NickNameValue and the shown text so that a previous search does not carry
        /// over, then registers BtnCancel with StackBackButton.
        /// </summary>
        public void Open()
        {
            base.gameObject.SetActive(true);

            NickNameValue = string.Empty;
            TextNickName.SetText(string.Empty, false);

            StackBackButton.Push(BtnCancel);
        }

        public void Close()
        {
            base.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Failure notice; its only button is the one registered with StackBackButton on Open.
    /// </summary>
    public class UserSearchFail : MonoBehaviour
    {
        public UIBase.NComponent.CUIButton BtnConfirm;

        public void Open()
        {
            base.gameObject.SetActive(true);

            StackBackButton.Push(BtnConfirm);
        }

        public void Close()
        {
            base.gameObject.SetActive(false);
            
        }
        
    }

    /// <summary>
    /// Identifies the picked character; its fields hold zero and an empty string until other code
    /// sets them.
    /// </summary>
    public class SelectUserData
    {
        public ulong CharNo = 0;
        public uint Handle = 0;
        public string CharName = string.Empty;
        public SelectUserData()
        {
        }
    }

    

    public class UserSearchSuccess : MonoBehaviour
    {
        /// <summary>
        /// Set by other code; Close destroys its GameObject and clears the reference.
        /// </summary>
        public NGameObject.NObject.Creature creature = null;
        public UISprite CharacterBackground = null;
        public UISprite CharacterRoot = null;

        public UIBase.NComponent.CUIText TextLevel;
        public UIBase.NComponent.CUIText TextName;
        public UIBase.NComponent.CUIText TextJop;
        public UIBase.NComponent.CUIText TextGuild;
        public UIBase.NComponent.CUIText TextConnection;
        public UIBase.NComponent.CUIButton BtnUserInfo;
        public UIBase.NComponent.CUIButton BtnClose;

        public UIBase.NComponent.CUIButton BtnInvitePartyEnable;
        public UIBase.NComponent.CUIButton BtnInvitePartyDisable;
        public UIBase.NComponent.CUIButton BtnInviteFriendEnable;
        public UIBase.NComponent.CUIButton BtnInviteFriendDisable;
        public UIBase.NComponent.CUIButton BtnInviteGuildEnable;
        public UIBase.NComponent.CUIButton BtnInviteGuildDisable;
        public UIBase.NComponent.CUIButton BtnSelWhisperEnable;
        public UIBase.NComponent.CUIButton BtnSelWhisperDisable;
        public UIBase.NComponent.CUITexture Texture;

        public SelectUserData SelectUserData = new SelectUserData();
        

        public void Open()
        {
            base.gameObject.SetActive(true);

            StackBackButton.Push(BtnClose);
        }

        /// <summary>
        /// Deactivates the panel first, then unloads the texture's resource and clears that
        /// reference, then destroys the creature's GameObject if one is held.
        /// </summary>
        public void Close()
        {
            this.gameObject.SetActive(false);
            if (null != this.Texture)
            {
                NBase.NProcess.NPerform.Resource.Unload(this.Texture.Resource);
                this.Texture.Resource = null;
            }
            if (null != this.creature)
                {
                    GameObject.Destroy(this.creature.GameObject);
                }
            this.creature = null;
        }

        /// <summary>
        /// Each Enable and Disable pair keeps exactly one of its two buttons visible. Enable shows
        /// the active button and clears the return key of the disabled button, while Disable shows
        /// the disabled button with disableMsg as its return key. The friend, guild and whisper
        /// pairs below follow the same pattern.
        /// </summary>
        public void InvitePartyEnable()
        {
            this.BtnInvitePartyEnable.gameObject.SetActive(true);
            this.BtnInvitePartyDisable.gameObject.SetActive(false);
            this.BtnInvitePartyDisable.SetReturnKey(string.Empty);
        }

        public void InvitePartyDisable(string disableMsg)
        {
            this.BtnInvitePartyEnable.gameObject.SetActive(false);
            this.BtnInvitePartyDisable.gameObject.SetActive(true);
            this.BtnInvitePartyDisable.SetReturnKey(disableMsg);
        }

        public void InviteFriendEnable()
        {
            this.BtnInviteFriendEnable.gameObject.SetActive(true);
            this.BtnInviteFriendDisable.gameObject.SetActive(false);
            this.BtnInviteFriendDisable.SetReturnKey(string.Empty);
        }

        public void InviteFriendDisable(string disableMsg)
        {
            this.BtnInviteFriendEnable.gameObject.SetActive(false);
            this.BtnInviteFriendDisable.gameObject.SetActive(true);
            this.BtnInviteFriendDisable.SetReturnKey(disableMsg);
        }

        public void InviteGuildEnable()
        {
            this.BtnInviteGuildEnable.gameObject.SetActive(true);
            this.BtnInviteGuildDisable.gameObject.SetActive(false);
            this.BtnInviteGuildDisable.SetReturnKey(string.Empty);
        }

        public void InviteGuildDisable(string disableMsg)
        {
            this.BtnInviteGuildEnable.gameObject.SetActive(false);
            this.BtnInviteGuildDisable.gameObject.SetActive(true);
            this.BtnInviteGuildDisable.SetReturnKey(disableMsg);
        }

        public void SelWhisperEnable()
        {
            this.BtnSelWhisperEnable.gameObject.SetActive(true);
            this.BtnSelWhisperDisable.gameObject.SetActive(false);
            this.BtnSelWhisperDisable.SetReturnKey(string.Empty);
        }

        public void SelWhisperDisable(string disableMsg)
        {
            this.BtnSelWhisperEnable.gameObject.SetActive(false);
            this.BtnSelWhisperDisable.gameObject.SetActive(true);
            this.BtnSelWhisperDisable.SetReturnKey(disableMsg);
        }

    }
}
