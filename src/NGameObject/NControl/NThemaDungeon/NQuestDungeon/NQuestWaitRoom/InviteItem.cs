/*
 * One row of the invite list. The public properties carry the guild number, character number and
 * name that identify whom to invite. The fields reference the row's JopIcon sprite, level and name
 * texts, and its enabled and disabled invite buttons.
 */
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom
{
	public class InviteItem : UIBase.NObject.NList.UIListItem
	{
        public ulong guildNo
        {
            get;
            set;
        }

        public ulong charNo
        {
            get;
            set;
        }

        public string charName
        {
            get;
            set;
        }

		public UIBase.NComponent.CUISprite JopIcon;
		public UIBase.NComponent.CUIText TextLevel;
        public UIBase.NComponent.CUIText TextName;
		public UIBase.NComponent.CUIButton BtnInviteEnable;
		public GameObject BtnInviteDisable;
	}
}
