/*
 * Holds the buttons, texts, texture, attach points and preview settings of a user info panel, and
 * switches its whisper, party, friend and guild actions between a usable and a disabled button.
 * Each pair keeps exactly one button active. The disabled button carries a string set through
 * SetReturnKey.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NSelectUser
{
	public class Info : MonoBehaviour 
	{
		public CUIButton BtnClose;
		public CUIButton BtnWhisper;
		public CUIButton BtnWhisperDisable;
		public CUIButton BtnItemInfo;
		public CUIButton BtnPetInfo;
		public CUIButton BtnJewelInfo;
		public CUIButton BtnParty;
		public CUIButton BtnPartyDisable;
		public CUIButton BtnFriend;
		public CUIButton BtnFriendDisable;
		public CUIButton BtnGuild;
		public CUIButton BtnGuildDisable;
		public CUIButton BtnChatBlock;
		public CUIButton BtnChatPossible;
		public CUIText TextName;
		public CUIText TextChannel;
		public CUIText TextLevel;
		public CUIText TextJobName;
		public CUIText TextGuildName;
		public CUIText TextPlace;
		public CUITexture Texture;
		public GameObject GuildEnable;
		public GameObject GuildDisable;

		public Transform AttachCharacter;

		public UIWidget AttachBackGround;

		public EzSpriteRoot.WINDING_ORDER Look;

		public Vector2 PreviewScale;

		/// <summary>
		/// Shows the usable whisper button and hides the disabled one. It also resets the disabled
		/// button's stored key to an empty string, so a message from an earlier
		/// WhisperButtonDisable call does not stay on it.
		/// </summary>
		public void WhisperButtonEnable()
		{
			BtnWhisper.gameObject.SetActive( true );
			BtnWhisperDisable.gameObject.SetActive( false );
			BtnWhisperDisable.SetReturnKey(string.Empty);
		}
		/// <summary>
		/// The reverse of WhisperButtonEnable: it hides the usable button, shows the disabled one
		/// and stores disableMsg on it. The party, friend and guild pairs below follow this same
		/// pattern.
		/// </summary>
		public void WhisperButtonDisable(string disableMsg)
		{
			BtnWhisper.gameObject.SetActive( false );
			BtnWhisperDisable.gameObject.SetActive( true );
			BtnWhisperDisable.SetReturnKey(disableMsg);
		}

		public void PartyButtonEnable()
		{
			BtnParty.gameObject.SetActive( true );
			BtnPartyDisable.gameObject.SetActive( false );
			BtnPartyDisable.SetReturnKey(string.Empty);
		}
		public void PartyButtonDisable(string disableMsg)
		{
			BtnParty.gameObject.SetActive( false );
			BtnPartyDisable.gameObject.SetActive( true );
			BtnPartyDisable.SetReturnKey(disableMsg);
		}
		public void FriendButtonEnable()
		{
			BtnFriend.gameObject.SetActive( true );
			BtnFriendDisable.gameObject.SetActive( false );
			BtnFriendDisable.SetReturnKey(string.Empty);
		}
		public void FriendButtonDisable(string disableMsg)
		{
			BtnFriend.gameObject.SetActive( false );
			BtnFriendDisable.gameObject.SetActive( true );
			BtnFriendDisable.SetReturnKey(disableMsg);
		}
		public void GuildButtonEnable()
		{
			BtnGuild.gameObject.SetActive( true );
			BtnGuildDisable.gameObject.SetActive( false );
			BtnGuildDisable.SetReturnKey(string.Empty);
		}
		public void GuildButtonDisable(string disableMsg)
		{
			BtnGuild.gameObject.SetActive( false );
			BtnGuildDisable.gameObject.SetActive( true );
			BtnGuildDisable.SetReturnKey(disableMsg);
		}
	}
}
