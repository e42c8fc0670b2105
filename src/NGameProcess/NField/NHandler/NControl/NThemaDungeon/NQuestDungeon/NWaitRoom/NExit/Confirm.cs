/*
 * On release, confirms leaving: it sends the return-position request and then closes the quest
 * wait room UI straight after sending.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NExit
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm()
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
			NGameObject.NObject.NField.Agent myPlayer = NGameObject.NObject.Static.Instance.Field.PC;

            Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
            NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.Close();
        }
	}
}
