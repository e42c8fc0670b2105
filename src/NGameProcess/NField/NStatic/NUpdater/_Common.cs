/*
 * Applies an agent's queued actions once their tick arrives. UpdateAction drains the wait queue
 * front to back, and CheckApply filters each action against AI state and skill pre-processing.
 * ActionProcess then dispatches on the action's concrete type, either storing it on the actor's
 * action state or handling and disposing it. Rejected actions, and actions for actors with a
 * MasterCopy, are disposed without being applied.
 */
using System;

namespace NGameProcess.NField.NStatic.NUpdater
{
	public static class _Common
	{
		/// <summary>
		/// Loops until the queue is empty or its head lies in the future. At server tick 500, with
		/// queued ticks 480, 490 and 520, the first two are handled in this call and 520 stays
		/// queued.
		/// </summary>
		public static void UpdateAction(Logic.NFeature.IAgent agent)
		{
			while (agent.Property.Action.WaitQueue.Count > 0)
			{
				// Without a paired field object nothing is dequeued, so actions wait until the
				// pair exists.
				if (agent.Pair == null)
					return;

				NGameObject.NObject.NField.Agent actor = agent.Pair as NGameObject.NObject.NField.Agent;


				// Peeking before dequeuing keeps a future action at the head, so queue order is
				// preserved.
				Logic.NFeature.NProperty.NAction.IWait actionStock = agent.Property.Action.WaitQueue.Peek();
				if (actionStock.IsFutureTick(Logic.Static.Entity.ServerTick))
					return;
				else
					actionStock = agent.Property.Action.WaitQueue.Dequeue();


				bool flag = CheckApply(actor, actionStock);
				if (!flag)
				{
					actionStock.Dispose();
					continue;
				}

				// An actor with a MasterCopy discards even actions that passed CheckApply.
				if (null != actor.MasterCopy)
				{
					actionStock.Dispose();
					continue;
				}

				ActionProcess(actor, actionStock);
			}
		}

		/// <summary>
		/// AI actors accept every action, and a base action of type 5 always passes. While the
		/// skill pre-processor is active, other base, jump, skill extra and skill unlock actions
		/// are rejected. Otherwise base and jump actions pass only when IsOverwrite is set, and all
		/// other types pass.
		/// </summary>
		static bool CheckApply(NGameObject.NObject.NField.Agent actor, Logic.NFeature.NProperty.NAction.IWait actionStock)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (NGameProcess.NField.NFunction.NAction.Common.IsAI(actor))
				return true;


			Logic.NFeature.NProperty.NAction.IBase b = actionStock as Logic.NFeature.NProperty.NAction.IBase;
			if (null != b)
			{
                if (b.Type == 5)
                    return true;

                if (field.SkillPreProcessor.Active)
					return false;

				return b.IsOverwrite;
			}


			Logic.NFeature.NProperty.NAction.IJump j = actionStock as Logic.NFeature.NProperty.NAction.IJump;
			if (null != j)
			{
				if (field.SkillPreProcessor.Active)
					return false;

				return j.IsOverwrite;
			}


			Logic.NFeature.NProperty.NAction.NExtra.Skill extra = actionStock as Logic.NFeature.NProperty.NAction.NExtra.Skill;
			if (null != extra)
			{
				if (field.SkillPreProcessor.Active)
					return false;

				return true;
			}


			Logic.NFeature.NProperty.NAction.SkillUnlock unlock = actionStock as Logic.NFeature.NProperty.NAction.SkillUnlock;
			if (null != unlock)
			{
				if (field.SkillPreProcessor.Active)
					return false;

				return true;
			}


			return true;
		}

		/// <summary>
		/// The type checks run in order and the first match wins. Base, jump, extra and terrain
		/// actions return before the using block and are not disposed here; every other type is
		/// disposed when that block is left.
		/// </summary>
		public static void ActionProcess(NGameObject.NObject.NField.Agent actor, Logic.NFeature.NProperty.NAction.IWait actionStock)
		{
			Logic.NFeature.NProperty.NAction.IBase b = actionStock as Logic.NFeature.NProperty.NAction.IBase;
			if (null != b)
			{
				NGameProcess.NField.NFunction.Action.SetBase(actor, b);
				return;
			}


            Logic.NFeature.NProperty.NAction.IJump j = actionStock as Logic.NFeature.NProperty.NAction.IJump;
            if (null != j)
            {
                NGameProcess.NField.NFunction.Action.SetJump(actor, j);
                return;
            }


            Logic.NFeature.NProperty.NAction.IExtra e = actionStock as Logic.NFeature.NProperty.NAction.IExtra;
			if (null != e)
			{
				NGameProcess.NField.NFunction.Action.SetExtra(actor, e);
				return;
			}


			Logic.NFeature.NProperty.NAction.Terrain terrain = actionStock as Logic.NFeature.NProperty.NAction.Terrain;
			if (null != terrain)
			{
				actor.ActionNew.Stock.Terrain = terrain;
				return;
			}


			using (actionStock)
			{
				Logic.NFeature.NProperty.NAction.Enter enter = actionStock as Logic.NFeature.NProperty.NAction.Enter;
				if (null != enter)
				{
					// Only AI actors re-enter, from their stored terrain index and the stored base
					// action's FromX and FromTick.
					if (NGameProcess.NField.NFunction.NAction.Common.IsAI(actor))
					{
						NPhysics.NMatrix.Terrain next = NPhysics.NMatrix.Static.Map.Get(actor.ActionNew.Stock.Terrain.Index);
						NGameProcess.NField.NFunction.Common.InitializeActionEnter(actor, next, actor.ActionNew.Stock.Base.FromX, actor.ActionNew.Stock.Base.FromTick);
					}
					return;
				}


                Logic.NFeature.NProperty.NAction.ForceInitializeHorizon horizon = actionStock as Logic.NFeature.NProperty.NAction.ForceInitializeHorizon;
                if (null != horizon)
                {
                    // Rebuilds horizontal state from the action. The walker gets the terrain and a
                    // new stored terrain, and its skip cell is cleared. ResetWalk at the offset
                    // then yields the x used for a Stand at the current server tick, followed by a
                    // Land jump.
                    NPhysics.NMatrix.Terrain terr = NPhysics.NMatrix.Static.Map.Get(horizon.TerrainIndex);

                    actor.ActionNew.Walker.Terrain = terr;
                    actor.ActionNew.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(terr.Index, horizon.Tick);

                    actor.ActionNew.Walker.SkipLandCell = null;

                    int x; NPhysics.NMatrix.Static.Command.ResetWalk(actor.ActionNew.Walker, horizon.Offset, out x);

                    Logic.NFeature.NProperty.NAction.NBase.Stand stand = Logic.NFeature.NProperty.NAction.NBase.Stand.Create(Logic.Static.Entity.ServerTick, x, horizon.Direction, 0, false);
                    actor.ActionNew.SetBase(stand, NGameProcess.NField.NFunction.NAction.NBase.Static.Stand);

                    Logic.NFeature.NProperty.NAction.NJump.Land land = Logic.NFeature.NProperty.NAction.NJump.Land.Create(null);
                    actor.ActionNew.SetJump(land, NGameProcess.NField.NFunction.NAction.NJump.Static.Land);

                    return;
                }


                Logic.NFeature.NProperty.NAction.PetEnterEffect enterEffect = actionStock as Logic.NFeature.NProperty.NAction.PetEnterEffect;
				if(null != enterEffect)
				{
                    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = actor.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

                    // With no enter effect configured, nothing plays. Otherwise the effect ends at
                    // the current server tick plus EnterFxTick; tick 1000 plus 60 gives 1060.
                    if (dummy.Pet.EnterFx != null)
                    {
                        NGameProcess.NField.NFunction.EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, dummy.Pet.EnterFx, actor, actor.ActionNew.LookDirection, false, false);
                        actor.Pet.EnterFxEndTick = Logic.Static.Entity.ServerTick + (ulong)dummy.Pet.EnterFxTick;
                    }

                    return;
                }


                Logic.NFeature.NProperty.NAction.AttackDamage damage = actionStock as Logic.NFeature.NProperty.NAction.AttackDamage;
				if (null != damage)
				{
					// Damage is routed by whether the user is the attacker, the defender or
					// neither. If a needed agent handle is not found in the container, the event
					// is dropped.
					if (damage.AttackerHandle == Logic.Static.Entity.User.Handle)
					{
						Logic.NFeature.IAgent defender = Logic.NFeature.NAgent.Static.Container.Search(damage.DefenderHandle);
						if (null == defender) return;

						Logic.NEvent.Static.GameResult.OnAttackDamage(
							Logic.Static.Entity.User,
							defender,
							damage.Tick,
							damage.Status,
							damage.Health64,
                            damage.Mana,
							damage.Damage,
							damage.MarkerHandle,
							damage.Effect,
							damage.HitOffset,
							damage.SplitOffset,
							damage.FromSkill);

						return;
					}
					else if (damage.DefenderHandle == Logic.Static.Entity.User.Handle)
					{
						Logic.NFeature.IAgent attacker = Logic.NFeature.NAgent.Static.Container.Search(damage.AttackerHandle);
						if (null == attacker) return;

						Logic.NEvent.Static.GameResult.OnAttackDamage(
							attacker,
							Logic.Static.Entity.User,
							damage.Tick,
							damage.Status,
							damage.Health64,
                            damage.Mana,
							damage.Damage,
							damage.MarkerHandle,
							damage.Effect,
							damage.SplitOffset,
							damage.FromSkill);

						return;
					}
					else
					{
						Logic.NFeature.IAgent attacker = Logic.NFeature.NAgent.Static.Container.Search(damage.AttackerHandle);
						Logic.NFeature.IAgent defender = Logic.NFeature.NAgent.Static.Container.Search(damage.DefenderHandle);

						if (null != attacker && null != defender)
						{
							Logic.NEvent.Static.GameResult.OnAttackDamage(
								attacker,
								defender,
								damage.Tick,
								damage.Status,
								damage.Health64,
                                damage.Mana,
								damage.Damage,
								damage.MarkerHandle,
								damage.Effect,
								damage.HitOffset,
								damage.SplitOffset,
								damage.FromSkill);

							return;
						}

						return;
					}
				}


				// All types below are handled only for the user's own actor; for other actors they
				// are just disposed.
				if (actor.LogicAgent != Logic.Static.Entity.User)
					return;


				Logic.NFeature.NProperty.NAction.SkillUnlock unlock = actionStock as Logic.NFeature.NProperty.NAction.SkillUnlock;
				if (null != unlock)
				{
					NGameObject.NObject.Static.Instance.Field.Control.ReleaseLock();
					return;
				}


				Logic.NFeature.NProperty.NAction.UnlockControl unlockControl = actionStock as Logic.NFeature.NProperty.NAction.UnlockControl;
				if (null != unlockControl)
				{
					NGameObject.NObject.Static.Instance.Field.Control.ReleaseLock();
					return;
				}


				Logic.NFeature.NProperty.NAction.EmergencyLanding landing = actionStock as Logic.NFeature.NProperty.NAction.EmergencyLanding;
				if (null != landing)
				{
                    // The emergency landing lock is cleared before the user's action is
                    // reinitialized on the given terrain, offset and direction.
                    NGameObject.NObject.Static.Instance.Field.Toggle.EmergencyLandingLock = false;

                    NPhysics.NMatrix.Terrain terr = NPhysics.NMatrix.Static.Map.Get(landing.TerrainIndex);
					NGameProcess.NField.NFunction.Agent.InitializeUserAction(actor, landing.Dead, terr, landing.Offset, landing.Direction, true);
					return;
				}


				Logic.NFeature.NProperty.NAction.InitUpdateTick tick = actionStock as Logic.NFeature.NProperty.NAction.InitUpdateTick;
				if (null != tick)
				{
					// The actor's update tick restarts from the current server tick.
					actor.ActionNew.LastUpdateTick = Logic.Static.Entity.ServerTick;
					return;
				}

				Logic.NFeature.NProperty.NAction.UseImmortal useImmortal = actionStock as Logic.NFeature.NProperty.NAction.UseImmortal;
				if (null != useImmortal)
				{
					Logic.NEvent.Static.GameSkill.OnUseImmortal(
						useImmortal.Skill,
						useImmortal.TerrainIndex,
						useImmortal.TerrainOffset,
						useImmortal.Direction,
						useImmortal.ImmortalEndTick
						);
					return;
				}
			}
		}
	}
}
