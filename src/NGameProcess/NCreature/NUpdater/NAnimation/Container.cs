/*
 * Chooses the IAnimation that should play for a creature. Two animation sets implement IType: PC,
 * built from Default entries keyed by action plus a Skill entry, and Dummy, which reuses a few
 * NDummy instances for several states. GetAnimation picks the set by whether the actor has a
 * weapon type. It then maps the actor's action codes and death state to one entry in a fixed
 * priority order. Both sets are created once per Container, so every creature resolved by the same
 * Container gets the same instances.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation
{
	using System.Collections.Generic;
	
	internal class Container
	{
		/// <summary>
		/// Animation set for actors with a weapon type; Regen, Dead, Corpse and Disappear all use
		/// the Stand action.
		/// </summary>
		private sealed class PC : IType
		{
			private IAnimation ladder = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Ladder);
			private IAnimation rope	= new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Ladder);

			public PC()
			{
				this.Stand = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Stand);
				this.Jump = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Jump);
				this.Fly = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Fly);
				this.Walk = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Walk);
				this.Ladder	= new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Ladder);
				this.Rope = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Rope);
				this.Skill = new NPC.Skill();
				this.Regen = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Stand);
				this.Dead = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Stand);
				this.Corpse = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Stand);
				this.Disappear = new NPC.Default(NGameObject.NObject.Creature.Animation.Action.Stand);
			}

			public IAnimation Stand { get; private set; }
			
			public IAnimation Jump { get; private set; }
			
			public IAnimation Fly { get; private set; }

			public IAnimation Walk { get; private set; }

			public IAnimation Ladder { get; private set; }

			public IAnimation Rope { get; private set; }

			public IAnimation Skill { get; private set; }

			public IAnimation Regen { get; private set; }

			public IAnimation Dead { get; private set; }

			public IAnimation Corpse { get; private set; }

			public IAnimation Disappear { get; private set; }
		}

		/// <summary>
		/// Animation set for actors without a weapon type. Stand, Walk, Ladder, Rope and Vertical
		/// share one Default instance, and Fly shares the Jump instance.
		/// </summary>
		private sealed class Dummy : IType
		{
			private NDummy.Default defaultAnimation = new NDummy.Default();
			private NDummy.Jump jumpAnimation = new NDummy.Jump();
			private NDummy.Skill skillAnimation = new NDummy.Skill();
			private NDummy.Regen regenAnimation = new NDummy.Regen();
			private NDummy.Dead deadAnimation = new NDummy.Dead();
			private NDummy.Corpse corpseAnimation = new NDummy.Corpse();
			private NDummy.Disappear disappearAnimation = new NDummy.Disappear();

			public Dummy()
			{
			}

			public IAnimation Stand
			{
				get { return this.defaultAnimation; }
			}

			public IAnimation Jump
			{
				get { return this.jumpAnimation; }
			}

			public IAnimation Fly
			{
				get { return this.jumpAnimation; }
			}

			public IAnimation Walk
			{
				get { return this.defaultAnimation; }
			}

			public IAnimation Vertical
			{
				get { return this.defaultAnimation; }
			}

			public IAnimation Ladder
			{
				get { return this.defaultAnimation; }
			}

			public IAnimation Rope
			{
				get { return this.defaultAnimation; }
			}

			public IAnimation Skill
			{
				get { return this.skillAnimation; }
			}

			public IAnimation Regen
			{
				get { return this.regenAnimation; }
			}

			public IAnimation Dead
			{
				get { return this.deadAnimation; }
			}

			public IAnimation Corpse
			{
				get { return this.corpseAnimation; }
			}

			public IAnimation Disappear
			{
				get { return this.disappearAnimation; }
			}
		}
		private PC pc = new PC();
		
		private Dummy dummy	= new Dummy();

		/// <summary>
		/// Trigger names counted as rope; any other trigger name on vertical terrain gives Ladder.
		/// </summary>
		private Dictionary<string, string> ropeTree = new Dictionary<string, string>();

		public Container() 
		{
			this.ropeTree.Add("Rope", "Rope");
		}
	
		/// <summary>
		/// Checks run in this order: death state when ActionExtra is 2, skill when ActionExtra is
		/// 3, jump codes, then base action codes, with Stand as the fallback. ActionExtra 2 with a
		/// death state other than Dead or Corpse falls through to the later checks.
		/// </summary>
		public IAnimation GetAnimation(NGameObject.NObject.Creature creature)
		{
			// A non-null WeaponType selects the PC set; otherwise the Dummy set is used.
			IType type = this.dummy;
			if (null != creature.Actor.WeaponType)
			{
				type = this.pc;
			}	

			if (2 == creature.Actor.ActionExtra)
			{
				if (NGameObject.NObject.Creature.EDeadState.Dead == creature.DeadState)
				{
					return type.Dead;
				}
				else if (NGameObject.NObject.Creature.EDeadState.Corpse == creature.DeadState)
				{
					return type.Corpse;
				}
			}
			
			if (3 == creature.Actor.ActionExtra)
			{
				return type.Skill;
			}
			
			// ActionJump 2 or 3 gives Jump and 4 gives Fly. Jump codes come before ActionBase, so
			// an actor with ActionBase 2 and ActionJump 3 still gets Jump.
			if ((3 == creature.Actor.ActionJump) || (2 == creature.Actor.ActionJump))
			{
				return type.Jump;
			}
			else if (4 == creature.Actor.ActionJump)
			{
				return type.Fly;
			}
			else if ((2 == creature.Actor.ActionBase) || (3 == creature.Actor.ActionBase))
			{
				return type.Walk;
			}
			else if (6 == creature.Actor.ActionBase)
			{
				// For ActionBase 6 the trigger name of the actor's terrain decides between Rope
				// and Ladder.
				string name = VerticalTrigger.Static.Instance.GetTriggerName(creature.Actor.TerrainIndex);
				if (true == this.ropeTree.ContainsKey(name))
				{
					return type.Rope;
				}
				else
				{
					return type.Ladder;
				}
			}
			else if (1 == creature.Actor.ActionBase)
			{
				// For ActionBase 1 only field actors can get Regen or Disappear, chosen by the
				// stand motion index; other actors and other indices get Stand.
				NGameObject.NObject.NCreature.Actor.Field field = creature.Actor as NGameObject.NObject.NCreature.Actor.Field;
				if (null == field)
				{
					return type.Stand;
				}
				
				Logic.NFeature.NProperty.NAction.NBase.Stand stand = field.Agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Stand;
				if (Logic.NConfig.Static.StandAction.Regen == stand.MotionIndex)
				{
					return type.Regen;
				}
				else if (Logic.NConfig.Static.StandAction.Disappear == stand.MotionIndex)
				{
					return type.Disappear;
				}
			}
			return type.Stand;
		}

		/// <summary>
		/// Shared shape of both animation sets, so GetAnimation can pick an entry without knowing
		/// which set it holds.
		/// </summary>
		private interface IType
		{			
			IAnimation Stand { get; }
			IAnimation Jump { get; }
			IAnimation Fly { get; }
			IAnimation Walk { get; }
			IAnimation Ladder { get; }
			IAnimation Rope { get; }
			IAnimation Skill { get; }
			IAnimation Regen { get; }
			IAnimation Dead { get; }
			IAnimation Corpse { get; }
			IAnimation Disappear { get; }
		}
	}
}
