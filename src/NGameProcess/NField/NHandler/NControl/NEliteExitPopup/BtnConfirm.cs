/*
 * Confirms leaving the elite area. It leaves the party when the player has one, then requests a
 * respawn on the player's current terrain, x position and facing. Last, it unloads the exit popup
 * and clears the field's reference to it.
 */
using UnityEngine;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteExitPopup
{
	public class BtnConfirm : NBase.NObject.IHandler
	{
		public BtnConfirm() {}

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
			Logic.NFeature.User user = Logic.Static.Entity.User;
			if (user.Property.Player.Party != null)
			{
				Logic.NPerform.NGame.NParty.CQ_Leave.Send();
			}
			NGameObject.NObject.NField.Agent myAgent = NGameObject.NObject.Static.Instance.Field.PC;
			// Absolute.x is cast rather than rounded, so 12.9 is sent as 12.
			Logic.NPerform.NGame.NWorld.CQ_Respawn.Send(myAgent.ActionNew.Walker.Terrain.Index,
			                                            (int)myAgent.ActionNew.Walker.Absolute.x,
			                                            myAgent.ActionNew.BaseDirection, false);


			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<EliteExitPopup>.Unload(field.EliteExitPopup);
			field.EliteExitPopup = null;
		}
	}
}
