/*
 * Leaves the elite dungeon reward screen. It clears the rewardSelect flag so the card buttons
 * accept a tap next time, unloads the reward screen and nulls the field's reference to it, leaves
 * the party if the player has one, and finally asks the server to return the player to the
 * previous position.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NEffect;
using ClientLogic.Table.NFlyweight.NTexture;
using ClientLogic.Table.NFlyweight.NUI;
using NMath = System.Math;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonReward
{
	public class BtnReturn : NBase.NObject.IHandler
	{
		public BtnReturn() {}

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
			Logic.NFeature.NProperty.World world = user.Property.World;
			world.rewardSelect = false;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.EliteDungeonReward>.Unload(field.EliteDungeonReward);
			field.EliteDungeonReward = null;
			
			if (Logic.Static.Entity.User.Property.Player.Party != null)
			{
				Logic.NPerform.NGame.NParty.CQ_Leave.Send();
			}

			Logic.NPerform.NGame.NElite.CQ_ReturnPosition.Send();
		}
	}
}
