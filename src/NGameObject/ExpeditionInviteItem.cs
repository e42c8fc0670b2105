/*
 * Invite list row that shows a character's job icon, level and name, with an enabled and a
 * disabled invite button. InvitePopup fills in the numbers and name, setting guildNo to 0 for
 * friends and to the guild's number for guild members.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpeditionWaitRoom
		{
			public class ExpeditionInviteItem : UIBase.NObject.NList.UIListItem
			{
				public UIBase.NComponent.CUISprite JopIcon;
				public UIBase.NComponent.CUIText TextLevel;
				public UIBase.NComponent.CUIText TextName;
				public UIBase.NComponent.CUIButton BtnInviteEnable;
				public GameObject BtnInviteDisable;

				#region PROPERTY
				public ulong guildNo { set; get; }
				public ulong charNo { set; get; }
				public string charName { set; get; }
				#endregion
			}
		}
	}
}
