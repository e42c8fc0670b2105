/*
 * On release, shows the wait room's exit confirmation object and pushes that confirmation's cancel
 * button onto the back-button stack. The Cancel handler in the NExit namespace hides the same
 * object.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom
{
	public class Exit : NBase.NObject.IHandler
	{
		public Exit()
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

            objectField.QuestDungeonWaitRoom.Control.ExitObject.SetActive(true);
            NGameObject.NControl.StackBackButton.Push(objectField.QuestDungeonWaitRoom.Control.Exit.CancelButton);
        }
	}
}
