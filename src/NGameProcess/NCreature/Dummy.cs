/*
 * Builds a Creature for a dummy, either on a field agent or under a UI GameObject. Both overloads
 * create the Creature around an actor and bind Component to the owner with Combine. They then
 * build the dummy group, reset the creature's local position and scale, and load its asset from
 * the flyweight when one is set. The field overload first places the owner's transform on the
 * terrain the agent last stood on.
 */
namespace NGameProcess.NCreature
{
	using ClientLogic.NXml.NCharacter.NAnimation;
	using BinaryFlyweight = ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
	using NBase;
	using NGameObject.NObject;
	using NGameObject.NObject.NCreature;
	using NPhysics.NMatrix;
	using UnityEngine;

	public static class Dummy
	{
		/// <summary>
		/// Finds the dummy flyweight by the agent's dummy index, positions the owner, stores the
		/// new Creature on owner.Creature and returns it.
		/// </summary>
		public static NGameObject.NObject.Creature AddCreatureComponent(NGameObject.NObject.NField.Agent owner, int layer, uint priority)
		{
			BinaryFlyweight dummyFlyweight = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(owner.LogicAgent.Property.Dummy.Flyweight.Index);
			
			// 포지션 설정
			Vector3 position = new Vector3();			
			int x = NGameProcess.NField.NFunction.Common.GetFromX(owner.LogicAgent);
			float dummyX = 0;
			float dummyY = 0;
			// On vertical terrain the agent's X value becomes the Y position and X comes from the
			// terrain through FindX; if the terrain index is not in DicTerrain, X stays 0.
			if (true == owner.LogicAgent.Property.Action.LastStock.Base.IsVertical)
			{
				dummyY = x;
				NPhysics.NMatrix.Terrain terrain = null;
				NPhysics.NMatrix.Static.Map.DicTerrain.TryGetValue(owner.LogicAgent.Property.Action.LastStock.Terrain.Index, out terrain);
				if (terrain != null)
				{
					int result = 0;
					NPhysics.NMatrix.Static.Command.FindX(terrain, out result);
					dummyX = result;
				}
			}
			else
			{
				// On horizontal terrain Y is the collider height at x on the agent's last terrain.
				dummyX = x;
				NGameObject.NObject.Static.Instance.Field.World.ColliderSet.GetColliderPointYOnPlayer((int)owner.LogicAgent.Property.Action.LastStock.Terrain.Index, x, out dummyY);
			}
			
			position.x = dummyX;
			position.y = dummyY;
			
			// int.MinValue means no static layer is set, so the owner's own Z is kept.
			if (int.MinValue != owner.Position.StaticLayer)
			{
				position.z = owner.Position.StaticLayer;
			}
			else
			{
				position.z = owner.Position.Z;
			}
			
			owner.gameObject.transform.position = position;
			
			NGameObject.NObject.NField.Agent pair = owner.LogicAgent.Pair as NGameObject.NObject.NField.Agent;
			// The field actor is built from the owner's Pair agent, not from the owner itself.
			owner.Creature = new Creature(new NGameObject.NObject.NCreature.Actor.Field(pair), layer, null);
			ALogicObjectComponent2<Creature>.Combine<Component>(owner.Resource, owner.Creature, null);
			
			owner.Creature.BuildDummyGroup();
			owner.Creature.GameObject.transform.localPosition = Vector3.zero;
			owner.Creature.GameObject.transform.localScale = Vector3.one;
			
			// Without an asset flyweight the creature is returned with no resource. When
			// BigDummyQuality is 0 the SD asset is passed along with the main one; otherwise only
			// the main asset is used.
			if (null != dummyFlyweight.AssetFlyweight)
			{
				if (0 == NGameObject.NConfig.Static.Instance.Device.BigDummyQuality)
				{
					owner.Creature.SetResource(dummyFlyweight.AssetFlyweight, dummyFlyweight.AssetFlyweightSD, owner.Creature.DummyNode, priority);
				}
				else
				{
					owner.Creature.SetResource(dummyFlyweight.AssetFlyweight, owner.Creature.DummyNode, priority);
				}
			}
			
			return owner.Creature;
		}

		/// <summary>
		/// UI variant: the actor comes from the flyweight's Logic data and the facing direction,
		/// and the creature is bound to the given GameObject and widget. No world position is set.
		/// </summary>
		public static NGameObject.NObject.Creature AddCreatureComponent(GameObject owner, BinaryFlyweight dummyFlyweight, bool direction, int layer, UIWidget targetWidget, uint priority)
		{
			NGameObject.NObject.Creature creature = new Creature(new NGameObject.NObject.NCreature.Actor.UIDummy(dummyFlyweight.Logic, direction), layer, targetWidget);
			ALogicObjectComponent2<Creature>.Combine<Component>(owner, creature, null);
			creature.BuildDummyGroup();
			creature.GameObject.transform.localPosition = Vector3.zero;
			creature.GameObject.transform.localScale = Vector3.one;

			if (null != dummyFlyweight.AssetFlyweight)
			{
				if (0 == NGameObject.NConfig.Static.Instance.Device.BigDummyQuality)
				{
					creature.SetResource(dummyFlyweight.AssetFlyweight, dummyFlyweight.AssetFlyweightSD, creature.DummyNode, priority);
				}
				else
				{
					creature.SetResource(dummyFlyweight.AssetFlyweight, creature.DummyNode, priority);
				}
			}
			
			return creature;
		}
	}
}
