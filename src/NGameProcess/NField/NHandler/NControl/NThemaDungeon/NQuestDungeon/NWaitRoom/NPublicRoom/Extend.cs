/*
 * On release in the public wait room, sends the time-extension request with no client-side check
 * first.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NPublicRoom
{
	public class Extend : NBase.NObject.IHandler
	{
		public Extend()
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
            Logic.NPerform.NGame.NThemaDungeon.CN_TimeExtend.Send();
        }
	}
}
