/*
 * One row of the elite invite list. InvitePopup fills its icon, level and name widgets and stores
 * the guild number, character number and name used for the invite.
 */
using NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList;

namespace NGameObject.NControl.NEliteWaitRoom
{
	public class EliteInviteItem : UIBase.NObject.NList.UIListItem
	{
		public UIBase.NComponent.CUISprite JopIcon;
		public UIBase.NComponent.CUIText TextLevel;
		public UIBase.NComponent.CUIText TextName;
		public UIBase.NComponent.CUIButton BtnInviteEnable;
		public UnityEngine.GameObject BtnInviteDisable;

		/// <summary>
		/// Zero on friend-tab rows; guild-tab rows get the guild's number.
		/// </summary>
		public ulong guildNo { get; set; }
		public ulong charNo { get; set; }
		public string charName { get; set; }
	}
}
