/*
 * On release, sends the quest dungeon start request; unlike the auto-hunt toggle, the client makes
 * no room-master check.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom
{
	public class Start : NBase.NObject.IHandler
	{
		public Start()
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
            Logic.NPerform.NGame.NThemaDungeon.NQuestDungeon.QA_Start.Send();
        }
	}
}
