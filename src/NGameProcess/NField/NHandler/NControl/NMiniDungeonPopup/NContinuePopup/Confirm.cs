/*
 * Confirm button of the mini dungeon continue popup. It sends the continue-challenge request
 * unless the player is in a party.
 */
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NContinuePopup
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
			// A player in a party gets a notice, and no request is sent.
			if (Logic.Static.Entity.User.Property.Player.Party != null)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("MiniDungeon_Enter_CannotEnterWhileParty");
				return;
			}

			Logic.NPerform.NGame.NMiniDungeon.QA_ContinueChallenge.Send();
		}
	}
}
