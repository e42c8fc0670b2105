/*
 * Confirm button of the mini dungeon result popup. It closes the mini dungeon UI, clears the
 * player's mini dungeon property and sends the result confirmation. It then requests a respawn at
 * the player's current terrain, x position and base direction.
 */
using System;
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeon.NResultPopup
{
	public class Confirm : IHandler
	{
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
			NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon.OnMiniDungeonClose();

			NGameObject.NObject.NField.Agent Me = NGameObject.NObject.Static.Instance.Field.PC;
			Me.LogicAgent.Property.MiniDungeon.Clear();
			Logic.NPerform.NGame.NMiniDungeon.CN_ResultConfirm.Send();
			// The x position is cast to int, which truncates toward zero, e.g. 12.7 becomes 12.
			Logic.NPerform.NGame.NWorld.CQ_Respawn.Send(Me.ActionNew.Walker.Terrain.Index, (int)Me.ActionNew.Walker.Absolute.x,  Me.ActionNew.BaseDirection, false);
		}
	}
}
