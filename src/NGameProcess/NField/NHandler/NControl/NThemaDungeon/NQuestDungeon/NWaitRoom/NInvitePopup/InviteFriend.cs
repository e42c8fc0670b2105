/*
 * Handler bound to one row of the invite popup, holding that row's character number and name. On
 * release, it disables the row's invite button and sends one friend invite. It then also turns off
 * the invite-all button, but only once no row in the list still shows an active invite button.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NInvitePopup
{
	public class InviteFriend : NBase.NObject.IHandler
	{
		ulong charNo;
		string charName;

		public InviteFriend(ulong charNo, string charName)
		{
			this.charNo = charNo;
			this.charName = charName;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
            // The row comes from the shared temp key, not from the stored fields, so the key must
            // refer to the pressed row's InviteItem when this runs.
            NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem element = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem;
            element.BtnInviteEnable.gameObject.SetActive(false);
            element.BtnInviteDisable.SetActive(true);

            Logic.NPerform.NGame.NThemaDungeon.QA_InviteFriend.Send(this.charNo, this.charName);

            NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom control = Static.Instance.Field.QuestDungeonWaitRoom.Control;
            {
                foreach (UIBase.NComponent.NList.ListItem item in control.InvitePopup.ListInvite.ListItem)
                {
                    NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem temp = item.Item as NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem;
                    // Any row with an active invite button ends the method early and leaves
                    // invite-all enabled; for example, 3 rows with 1 still active keep it on.
                    if (temp.BtnInviteEnable.gameObject.activeInHierarchy == true)
                    {
                        return;
                    }
                }
            }
            control.InvitePopup.AllInviteEnableButton.gameObject.SetActive(false);
            control.InvitePopup.AllInviteDisableButton.SetActive(true);
		}
	}
}
