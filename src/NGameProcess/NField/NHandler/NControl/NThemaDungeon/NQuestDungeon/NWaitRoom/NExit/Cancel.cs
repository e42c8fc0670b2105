/*
 * On release, hides the exit confirmation object that the Exit handler showed, and sends nothing
 * to the server.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NExit
{
	public class Cancel : NBase.NObject.IHandler
	{
		public Cancel()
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
            NGameObject.NObject.Static.Instance.Field.QuestDungeonWaitRoom.Control.ExitObject.SetActive(false);
        }
    }
}
