/*
 * Confirm button of the mini dungeon revive popup. It closes the mini dungeon UI and requests a
 * respawn at the player's terrain, truncated x position and base direction. Unlike the result
 * popup, it leaves the mini dungeon property alone and sends no result confirmation.
 */
using System;
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeon.NRevivePopup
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
			Logic.NPerform.NGame.NWorld.CQ_Respawn.Send(Me.ActionNew.Walker.Terrain.Index, (int)Me.ActionNew.Walker.Absolute.x,  Me.ActionNew.BaseDirection, false);
		}
	}
}
