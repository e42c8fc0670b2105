/*
 * Drives a Creature once per frame through ALogicObjectComponent2. Update does nothing while the
 * creature has no GameObject, still has pending work, or its actor has not entered. After a node
 * change it refreshes the sort groups, alpha, color and UI dummy animation once, then calls
 * NUpdater.Sprite.Update. OnDestroy clears the creature.
 */
namespace NGameProcess.NCreature
{
	using NBase;
	using NGameObject.NObject;
	
	public class Component : ALogicObjectComponent2<Creature>
	{
		public override void Update()
		{
			if (null == this.LogicObject || (null == this.LogicObject.GameObject))
			{
				return;
			}
			
			if (this.LogicObject.PendingCount > 0)
			{
				return;
			}
			
			if (false == this.LogicObject.Actor.IsEnter)
			{
				return;
			}
			
			// The flag is read before it is reset so that Sprite.Update still learns the nodes
			// changed this frame.
			bool bNodeChanged = this.LogicObject.NodeChanged;
			if (true == this.LogicObject.NodeChanged)
			 {
				this.LogicObject.NodeChanged = false;
				this.LogicObject.SortAction.Update();
				this.LogicObject.SortDefault.Update();
				this.LogicObject.SortFace.Update();
				this.LogicObject.SortFront.Update();
				this.LogicObject.SortVehicle.Update();
				this.LogicObject.SortPetEquip.Update();
				this.LogicObject.UpdateAlpha();
				this.LogicObject.UpdateColor();
				this.LogicObject.UpdateUIDummyAnimation();
			}
			
			NUpdater.Sprite.Update(this.LogicObject, bNodeChanged);
		}
		
		public override void OnDestroy()
		{
			if (null == this.LogicObject)
			{
				return ;
			}
			this.LogicObject.Clear();
		}
	}
}
