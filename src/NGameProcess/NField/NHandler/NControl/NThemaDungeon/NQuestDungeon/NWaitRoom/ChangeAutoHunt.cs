/*
 * Button handler for the quest dungeon wait room: on release it sends the auto-hunt change
 * request, but only when the local player's character number equals the room master's.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom
{
	public class ChangeAutoHunt : NBase.NObject.IHandler
	{
		public ChangeAutoHunt()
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
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            // A player who is not the master gets no feedback, and nothing is sent.
            if (Logic.Static.Entity.User.Property.Player.CharNo != objectField.QuestDungeonWaitRoom.MasterCharNo)
            {
                return;
            }

            Logic.NPerform.NGame.NThemaDungeon.CN_ChangeAutoHunt.Send();
        }
	}
}
