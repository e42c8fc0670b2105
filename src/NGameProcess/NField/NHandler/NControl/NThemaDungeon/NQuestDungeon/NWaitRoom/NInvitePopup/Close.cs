/*
 * On release, closes the wait room's invite popup through the QuestWaitRoom InvitePopup function,
 * with no server request.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NInvitePopup
{
	public class Close : NBase.NObject.IHandler
	{
		public Close()
		{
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
            NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.InvitePopup.Close();
        }
    }
}
