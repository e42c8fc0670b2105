/*
 * Drives the movement and state changes of field agents, one tick range at a time. Update moves an
 * agent's action from its last processed tick up to a given tick. It does this in sub-steps: the
 * jump updater and the base updater take turns, and the walker position is copied to the Unity
 * transform with x and y rounded. SetBase, SetJump and SetExtra each install a new stock for one
 * of the three action layers (base, jump, extra) and bind it to the matching static updater. They
 * also run side effects such as visual effects, skill cleanup, ride buttons and terrain resync.
 * The small Set helpers build stocks that start at the action's LastUpdateTick and the walker's
 * current position, so the new movement begins where the last Update left the agent.
 */
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;
using Logic.NFeature.NProperty.NAction;
using System.Linq;
using NProperty = Logic.NFeature.NProperty;

namespace NGameProcess.NField.NFunction
{
    public class Action
    {
        /// <summary>
        /// Catches up the agent's action to tick, which may be reached in several sub-steps.
        /// Nothing advances if the agent has no action, if tick is not past LastUpdateTick, if the
        /// stock has no terrain, if the action has not entered, or if the transform is null. With
        /// applyTransform false the action state is still advanced but the transform is left where
        /// it was. Any exception is traced and swallowed, so a failed update leaves the agent
        /// partly advanced rather than stopping the caller.
        /// </summary>
        public static void Update(ulong tick, NGameObject.NObject.NField.Agent agent, bool applyTransform = true)
        {
            try
            {
                var field = NGameObject.NObject.Static.Instance.Field;
                var pc = field.PC;
                // The ride button set follows the player character's ride state on every call,
                // whichever agent is being updated and before any of the early returns below.
                NUI.MainInterface.SwapRideSet(pc.ActionNew.IsRide);

                if (agent == null || agent.ActionNew == null)
                    return;

                var action = agent.ActionNew;

                // Guards against processing the same or an earlier tick twice; for example, a
                // second call for tick 500 after reaching 500 does nothing.
                if (tick <= action.LastUpdateTick)
                    return;

                var stock = action.Stock;

                if (stock.Terrain == null)
                    return;

                if (action.IsEnter == false)
                    return;

                var transform = agent.transform;

                if (null == transform)
                    return;

                // The extra layer (skill, ride and so on) is stepped first. When it reports
                // finish, the skill state is dropped and the extra falls back to Normal, so the
                // base and jump steps below already run against the reset extra.
                if (stock.ExtraUpdater is NAction.IExtra extraUpdater)
                {
                    var extraAfter = extraUpdater.Update(tick, agent);

                    if (extraAfter.finish)
                    {
                        agent.SkillState = null;
                        NAction.NExtra.Normal.Set(agent, action);
                    }
                }

                // Each pass asks the jump updater how far it can go toward tick. Its returned tick
                // may stop short at a jump state change, and the base layer is advanced only to
                // that point. The loop repeats until the tick returned by UpdateEnd equals the
                // requested tick.
                do
                {
                    var baseUpdater = stock.BaseUpdater as NAction.IBase;
                    var jumpUpdater = stock.JumpUpdater as NAction.IJump;
                    var jumpAfter = jumpUpdater.UpdateBegin(tick, action);
                    // The base updater is told whether a jump is in progress, since horizontal
                    // movement in the air is handled differently from walking.
                    var baseAfter = baseUpdater.Update(jumpAfter.tick, action, stock.Jump.IsJumping);
                    // The previous LastUpdateTick is kept so UpdateEnd can see the whole interval
                    // of this sub-step, while LastUpdateTick itself already moves to the
                    // sub-step's end.
                    var lastUpdateTick = action.LastUpdateTick;
                    action.LastUpdateTick = jumpAfter.tick;

                    // A finished base movement is replaced by a resting one at its end point.
                    // Horizontal movement becomes Stand at toX and vertical movement becomes
                    // Vertical at toY, both with speed or motion 0 and starting at the sub-step
                    // tick.
                    if (baseAfter.finish)
                    {
                        if (stock.Base.IsHorizontal)
                        {
                            NAction.NBase.Stand.Set(action, jumpAfter.tick, (int) baseAfter.toX, baseAfter.direction, 0);
                        }
                        else
                        {
                            NAction.NBase.Vertical.Set(action, jumpAfter.tick, (int) baseAfter.toY, baseAfter.direction, 0);
                        }
                    }

                    // UpdateEnd applies the jump transition (for example rise to fall or fall to
                    // land) using both layers' results, and may change the tick that ends this
                    // sub-step.
                    jumpAfter.tick = jumpUpdater.UpdateEnd(lastUpdateTick, jumpAfter.tick, agent, action, baseAfter.toX, baseAfter.toY, jumpAfter.x, jumpAfter.y, jumpAfter.nextState);

                    if (applyTransform)
                    {
                        var walker = action.Walker;

                        // While landed, the drawn y follows the slope interpolation instead of the
                        // walker's cell y. InterpolateDiffY stores the gap, for example
                        // interpolated 104 against walker 100 gives 4, and is reset to 0 when no
                        // slope applies.
                        if (stock.Jump.Type == NActionType.JumpLand)
                        {
                            if (walker.Terrain.InterpolateSlope((int) walker.Absolute.x, out var interpolateY))
                            {
                                action.InterpolateDiffY = interpolateY - (int) walker.Absolute.y;

                                var position = new UnityEngine.Vector3(walker.Absolute.x, interpolateY, agent.Position.Z);
                                transform.position = position;
                            }
                            else
                            {
                                action.InterpolateDiffY = 0;

                                var position = new UnityEngine.Vector3(walker.Absolute.x, walker.Absolute.y, agent.Position.Z);
                                transform.position = position;
                            }
                        }
                        else
                        {
                            var z = agent.Position.Z;

                            // A pet on a vertical base is pushed to z = -SlotIndex - 100 (slot 2
                            // gives -102) instead of keeping the agent's own z.
                            if (agent.LogicAgent is Logic.NFeature.NAgent.Pet && stock.Base.IsVertical)
                            {
                                z = -agent.LogicAgent.Property.PetMaster.SlotIndex - 100;
                            }

                            var position = new UnityEngine.Vector3(walker.Absolute.x, walker.Absolute.y, z);
                            transform.position = position;
                        }
                        // Snap Pixel Position
                        transform.position =  new UnityEngine.Vector3(UnityEngine.Mathf.Round(transform.position.x), UnityEngine.Mathf.Round(transform.position.y), transform.position.z);
                    }

                    if (jumpAfter.tick == tick)
                        break;
                }
                while (true);

                // A transform below y 0 sends one emergency-landing request. The lock flag stops
                // it being resent on later ticks, and this method never clears the flag.
                if (0 > transform.position.y)
                {
                    if (field.Toggle.EmergencyLandingLock == false)
                    {
                        Logic.NPerform.NGame.NWorld.CQ_EmergencyLanding.Send();
                        field.Toggle.EmergencyLandingLock = true;
                    }
                }

                var cam = field.Camera;

                // A pending camera reset for the player character is turned into ResetCamera only
                // after its position has been updated in this call.
                if (pc == agent && cam.ResetAction)
                {
                    cam.ResetAction = false;
                    cam.ResetCamera = true;
                }

                if (pc == agent)
                    NAction.ChangeTarget.Update(agent);
            }
            catch (System.Exception e)
            {
                if (agent.LogicAgent == null) Swift.Infra.Trace.Breadcrumb("null == agent.LogicAgent");
                Swift.Infra.Trace.Exception(e);
            }
        }

        /// <summary>
        /// Installs a new base-layer stock by binding it to the static updater for its type; an
        /// unknown type is reported through Trace.Fail and nothing is bound. Afterwards, for AI
        /// agents only, the walker is moved onto the stock's terrain when the two terrain indexes
        /// differ. Exceptions are caught, diagnostic breadcrumbs are written, and the exception is
        /// marked as known instead of being rethrown.
        /// </summary>
        public static void SetBase(NGameObject.NObject.NField.Agent agent, NProperty.NAction.IBase stock)
        {
            try
            {
                switch (stock.Type)
                {
                    case NActionType.BaseKnockback:
                    {
                        var skillExtra = agent.ActionNew.Stock.Extra as NProperty.NAction.NExtra.Skill;
                        // A knockback while the local user is casting a skill closes the skill on
                        // the logic side and clears the local pre-processing state before the
                        // knockback is bound.
                        if ((null != agent.ActionNew.Stock.Extra) && (NActionType.ExtraSkill == agent.ActionNew.ExtraType) &&
                            Logic.Static.Entity.User.Handle == agent.LogicAgent.Handle)
                        {
                            Logic.Static.Entity.User.Skill.Close();
                            SkillPreProcess.CloseSkill();
                            SkillPreProcess.ClearResult();
                        }
                    }

                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.Knockback);
                        break;

                    case NActionType.BaseMoveDirection:
                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.MoveDirection);
                        break;

                    case NActionType.BaseMoveTo:
                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.MoveTo);
                        break;

                    case NActionType.BaseSkillDistance:
                        // With ActionRevise on, a skill movement that would start in the past is
                        // shifted forward so it begins at LastUpdateTick. For example FromTick
                        // 1000 with LastUpdateTick 1040 gives a diff of 40, so FromTick becomes
                        // 1040, ToTick 1500 becomes 1540 and SkillEndTick moves by 40 too.
                        if (NGameObject.NObject.Static.Instance.Global.ActionRevise)
                        {
                            var skillDistance = stock as NProperty.NAction.NBase.SkillDistance;

                            if (skillDistance.FromTick < agent.ActionNew.LastUpdateTick)
                            {
                                var diff = agent.ActionNew.LastUpdateTick - skillDistance.FromTick;

                                skillDistance.ReviseFromTick(skillDistance.FromTick + diff);
                                skillDistance.ToTick += diff;
                                skillDistance.SkillEndTick += diff;
                            }
                        }

                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.SkillDistance);
                        break;

                    case NActionType.BaseStand:
                        var stand = stock as NProperty.NAction.NBase.Stand;
                        
                        // Only a Stand whose motion is the teleport motion spawns the teleport
                        // effect, timed from the stand's FromTick. A missing effect entry just
                        // skips the effect.
                        if (stand.MotionIndex == Logic.NConfig.Static.StandAction.Teleport)
                        {
                            var standEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer
                                                   .SearchIndex(Logic.NConfig.Static.NLogic.Battle.TeleportEffect);
                            
                            if (null != standEffect)
                            {
                                EffectNew.NormalAgentLoad(stand.FromTick, standEffect, agent, agent.ActionNew.LookDirection);
                            }
                        }

                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.Stand);
                        break;

                    case NActionType.BaseVertical:
                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.Vertical);
                        break;

                    case NActionType.BaseSkillDirection:
                        // Same forward shift as the SkillDistance case, so both skill movement
                        // types keep their full duration when they arrive late.
                        if (NGameObject.NObject.Static.Instance.Global.ActionRevise)
                        {
                            var skillDirection = stock as NProperty.NAction.NBase.SkillDirection;

                            if (skillDirection.FromTick < agent.ActionNew.LastUpdateTick)
                            {
                                var diff = agent.ActionNew.LastUpdateTick - skillDirection.FromTick;

                                skillDirection.ReviseFromTick(skillDirection.FromTick + diff);
                                skillDirection.ToTick += diff;
                                skillDirection.SkillEndTick += diff;
                            }
                        }

                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.SkillDirection);
                        break;

                    case NActionType.BaseNone:
                        agent.ActionNew.SetBase(stock, NAction.NBase.Static.None);
                        break;

                    default:
                        Swift.Infra.Trace.Fail("Wrong Type : " + stock.Type);
                        break;
                }

                // The terrain resync below runs only for AI agents and only when both the walker
                // and the stock have a terrain and their indexes differ.
                if (NAction.Common.IsAI(agent) == false)
                    return;

                if (agent.ActionNew.Walker.Terrain == null)
                    return;
                if (agent.ActionNew.Stock.Terrain == null)
                    return;

                if (agent.ActionNew.Stock.Terrain.Index == agent.ActionNew.Walker.Terrain.Index)
                    return;

                var physicsTerrain = NPhysics.NMatrix.Static.Map.Get(agent.ActionNew.Stock.Terrain.Index);

                // The walker gets the physics terrain, and the stock's terrain entry is recreated
                // from that index using the new stock's FromTick, so both now refer to the same
                // terrain.
                agent.ActionNew.Walker.Terrain = physicsTerrain;
                agent.ActionNew.Stock.Terrain = NProperty.NAction.Terrain.Create(physicsTerrain.Index, stock.FromTick);

                // Entering a vertical terrain with a non-vertical base puts the walker on the
                // terrain's last cell. Its absolute position is rebuilt from that cell, the
                // relative position is revised from it, and the walker is reset to the air at the
                // base's FromX. Every other case reinitializes the action on the new terrain with
                // the current dead flag, FromX and direction.
                if (physicsTerrain.IsVertical && stock.IsVertical == false)
                {
                    agent.ActionNew.Walker.Cell = physicsTerrain.ListCell.Last();

                    var fromX = NPhysics.NMatrix.Convert.ToPositionX(agent.ActionNew.Walker.Cell.CellX);
                    var fromY = NPhysics.NMatrix.Convert.ToPositionY(agent.ActionNew.Walker.Cell.CellY);
                    agent.ActionNew.Walker.Absolute = new NPhysics.NMatrix.Coordinate.Absolute(fromX, fromY);

                    NPhysics.NMatrix.Static.Command.ReviseRelative(agent.ActionNew.Walker);

                    NPhysics.NMatrix.Static.Command.ResetAir(agent.ActionNew.Walker, agent.ActionNew.Stock.Base.FromX, 0, 0);
                }
                else
                {
                    Common.InitializeAction(agent, agent.ActionNew.IsDead, physicsTerrain, agent.ActionNew.Stock.Base.FromX,
                                            agent.ActionNew.Stock.Base.Direction);
                }
            }
            catch (System.Exception e)
            {
                // The inner try keeps the diagnostic checks from throwing out of the handler.
                // Whatever they hit is discarded, and the original exception is then marked as
                // known.
                try
                {
                    if (agent == null)
                        Swift.Infra.Trace.Breadcrumb("null == agent");
                    if (agent.ActionNew == null)
                        Swift.Infra.Trace.Breadcrumb("null == agent.ActionNew");
                    if (agent.ActionNew.Stock == null)
                        Swift.Infra.Trace.Breadcrumb("null == agent.ActionNew.Stock");
                    if (agent.ActionNew.Stock == null)
                        Swift.Infra.Trace.Breadcrumb("null == agent.ActionNew.Stock");
                    if (stock == null)
                        Swift.Infra.Trace.Breadcrumb("null == stock");
                    Swift.Infra.Trace.Breadcrumb(stock.Type.ToString());

                    if (NAction.Common.IsAI(agent) == false)
                        return;

                    if (agent.ActionNew.Walker.Terrain == null)
                        return;

                    if (agent.ActionNew.Stock.Terrain == null)
                        return;

                    if (agent.ActionNew.Stock.Terrain.Index == agent.ActionNew.Walker.Terrain.Index)
                        return;

                    var physicsTerrain = NPhysics.NMatrix.Static.Map.Get(agent.ActionNew.Stock.Terrain.Index);
                    if (physicsTerrain == null)
                        Swift.Infra.Trace.Breadcrumb("null == physicsTerrain");
                }
                catch
                {
                }

                ClientLogic.NDebug.Debugger.MarkAsKnownException(e);
            }
        }

        /// <summary>
        /// Installs a new jump-layer stock. The collider cell is cleared first for every type.
        /// Fall, Land and Rise also adjust the walker or spawn effects before or after binding; an
        /// unknown type is reported through Trace.Fail.
        /// </summary>
        public static void SetJump(NGameObject.NObject.NField.Agent agent, NProperty.NAction.IJump stock)
        {
            agent.ActionNew.Walker.ColliderCell = null;

            switch (stock.Type)
            {
                case NActionType.JumpFall:
                {
                    var fall = stock as NProperty.NAction.NJump.Fall;

                    // A fall that carries horizontal motion first walks the walker by
                    // WithMoveFromOffset and then starts the air state from the offset where that
                    // walk ended. This happens only if the action has already entered.
                    if (fall.WithMove)
                    {
                        if (agent.ActionNew.IsEnter)
                        {
                            NPhysics.NMatrix.Output output;
                            NPhysics.NMatrix.Static.Command.Walk(agent.ActionNew.Walker, fall.WithMoveFromOffset, out output);
                            NPhysics.NMatrix.Static.Command.ResetAir(agent.ActionNew.Walker, output.endPointNextOffset, 0, 0);
                        }
                    }

                    if (fall.EffectIndex != 0)
                    {
                        var jumpFallEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer
                                              .SearchIndex(fall.EffectIndex);

                        if (null != jumpFallEffect)
                            EffectNew.NormalAgentLoad(fall.FromTick, jumpFallEffect, agent, agent.ActionNew.LookDirection);
                    }

                    agent.ActionNew.SetJump(stock, NAction.NJump.Static.Fall);
                    break;
                }

                case NActionType.JumpLand:
                    agent.ActionNew.SetJump(stock, NAction.NJump.Static.Land);

                    // Landing on a terrain under a Stand base snaps the walker onto walkable
                    // ground at the base's FromX. If the snapped x differs, for example 120
                    // snapped to 118, the base's FromX is revised to 118 so the stand and the
                    // walker agree.
                    if (agent.ActionNew.Walker.Terrain != null)
                        if (agent.ActionNew.Stock.Base.Type == NActionType.BaseStand)
                        {
                            var baseX = 0;
                            NPhysics.NMatrix.Static.Command.ResetWalk(agent.ActionNew.Walker, agent.ActionNew.Stock.Base.FromX, out baseX);
                            if (baseX != agent.ActionNew.Stock.Base.FromX)
                            {
                                agent.ActionNew.Stock.Base.ReviseFromX(baseX);
                            }
                        }

                    break;

                case NActionType.JumpRise:
                {
                    var rise = stock as NProperty.NAction.NJump.Rise;

                    // A down-jump remembers the land cell the agent stands on as SkipLandCell, so
                    // the walker does not land straight back on the platform it is dropping
                    // through.
                    if (rise.DownJump)
                    {
                        if (agent.ActionNew.Walker.Cell != null &&
                            agent.ActionNew.Walker.Cell.Type == Cell.EType.Land)
                        {
                            agent.ActionNew.Walker.SkipLandCell = agent.ActionNew.Walker.Cell;
                        }
                    }

                    if (rise.EffectIndex != 0)
                    {
                        var jumpRiseEffect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer
                                              .SearchIndex(rise.EffectIndex);

                        if (null != jumpRiseEffect)
                            EffectNew.NormalAgentLoad(rise.FromTick, jumpRiseEffect, agent, agent.ActionNew.LookDirection);
                    }

                    // A negative BaseServantChangeMotion leaves the servant's motion unchanged; 0
                    // and above are applied when a servant exists.
                    if (0 <= rise.BaseServantChangeMotion && null != agent.BaseServant)
                        agent.BaseServant.ChangeMotion(rise.BaseServantChangeMotion);

                    // While riding a vehicle, the vehicle's own jump effect is spawned as well as
                    // any rise effect.
                    if (agent.IsRide && null != agent.Creature.DrawData.Flyweights.Vehicle)
                    {
                        var vehicle = agent.Creature.DrawData.Flyweights.Vehicle;
                        
                        EffectNew.NormalAgentLoad(rise.FromTick, vehicle.JumpFx, agent, agent.ActionNew.LookDirection);
                    }

                    agent.ActionNew.SetJump(stock, NAction.NJump.Static.Rise);
                    break;
                }

                case NActionType.JumpFly:
                    agent.ActionNew.SetJump(stock, NAction.NJump.Static.Fly);
                    break;

                case NActionType.JumpClimb:
                    agent.ActionNew.SetJump(stock, NAction.NJump.Static.Climb);
                    break;

                case NActionType.JumpChain:
                    agent.ActionNew.SetJump(stock, NAction.NJump.Static.Chain);
                    break;

                default:
                    Swift.Infra.Trace.Fail("Wrong Type : " + stock.Type);
                    break;
            }
        }

        /// <summary>
        /// Installs a new extra-layer stock (dead, normal, skill, ride, wings). The skill state is
        /// always cleared first. Ride buttons are refreshed when the agent was riding or when the
        /// local user is mounting. Dead, skill and ride then do their own setup before or after
        /// binding. Ride and wings are refused while dead and their stock is disposed, as is the
        /// stock of any unknown type.
        /// </summary>
        public static void SetExtra(NGameObject.NObject.NField.Agent agent, NProperty.NAction.IExtra stock)
        {
            Common.OnChangeExtraAction(agent, stock);

            agent.SkillState = null;

            var rideType = false;
            
            // For the local user mounting, RideType is worked out from the ride item. It is
            // ItemSet when the item is the suit's set vehicle. Otherwise it is General or Chair
            // from any equipped slot holding that same item with vehicle data, and when several
            // slots match, the last one scanned wins.
            if (agent.LogicAgent == Logic.Static.Entity.User && stock.Type == NActionType.ExtraRide)
            {
                rideType = true;
                
                var rideStock = stock as NProperty.NAction.NExtra.Ride;

                var item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(rideStock.Index);

                if (null != item)
                {
                    var suit = Logic.Static.Entity.User.Property.Suit;

                    if (null != suit.SetItemVehicle && suit.SetItemVehicle == item)
                    {
                        suit.RideType = NProperty.Suit.VehicleType.ItemSet_Vehicle;
                    }
                    else
                    {
                        var suits = suit.SlotTree;

                        foreach (var slot in suits)
                        {
                            if (item != slot.Value.Item.Base.Flyweight) 
                                continue;
                        
                            if (item.Vehicle.Null) 
                                continue;
                        
                            if (item.Vehicle.Chair == false)
                            {
                                suit.RideType = NProperty.Suit.VehicleType.General_Vehicle;
                            }
                            else
                            {
                                suit.RideType = NProperty.Suit.VehicleType.Chair;
                            }
                        }
                    }
                }
            }
            
            // IsRide still reflects the current ride, before the new extra is bound. So an agent
            // leaving or changing a ride has its vehicle removed and both ride buttons turned off,
            // and one of them is then re-enabled according to RideType.
            if (agent.ActionNew.IsRide)
            {
                NGameProcess.NCreature.Character.UpdateVehicle(agent.Creature, null);

                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton
                            .SetState(false, true);
                
                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.ActiveButtonState(false);
                
                if (agent.LogicAgent.Property.Suit.RideType == NProperty.Suit.VehicleType.General_Vehicle)
                {
                    NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState(
                        true, true);
                }
                else if (agent.LogicAgent.Property.Suit.RideType == NProperty.Suit.VehicleType.ItemSet_Vehicle)
                {
                    NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.EnableSlot();
                }
            }

            if (rideType)
            {
                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton
                            .SetState(false, true);
                
                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.ActiveButtonState(false);

                if (agent.LogicAgent.Property.Suit.RideType == NProperty.Suit.VehicleType.General_Vehicle)
                {
                    NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState(
                        true, true);
                }
                else if (agent.LogicAgent.Property.Suit.RideType == NProperty.Suit.VehicleType.ItemSet_Vehicle)
                {
                    NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.EnableSlot();
                }
            }
            else
            {
                // Any non-mounting change puts the effect root back at its original local
                // position.
                agent.EffectRoot.transform.localPosition = agent.EffectRootOriLocalPos;
            }

            switch (stock.Type)
            {
                case NActionType.ExtraDead:
                    if (agent == NGameObject.NObject.Static.Instance.Field.PC)
                        NGameObject.NObject.Static.Instance.Field.SkillPreProcessor.CloseSkill();
                    var deadStock = stock as NProperty.NAction.NExtra.Dead;

                    agent.ActionNew.SetExtra(stock, NAction.NExtra.Static.Dead);

                    // A dying monster has its HP bar set to 0. The boss gauge animates to 0 when
                    // this monster owns it, and the multi-boss gauge is told as well.
                    if (agent.LogicAgent is Logic.NFeature.NAgent.Monster)
                    {
                        if (agent.HPBar != null)
                            agent.HPBar.Value = 0.0f;

                        var bossGauge = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.BossGauge;

                        if (agent == bossGauge.OwnerAgent)
                            bossGauge.Slider.SetAnimValue(0.0f, 0.5f);

                        NMultiBossGauge.MultiBossGauge.OnDeadHPAnim(agent);
                    }

                    break;

                case NActionType.ExtraNormal:
                    agent.ActionNew.SetExtra(stock, NAction.NExtra.Static.Normal);
                    break;

                case NActionType.ExtraSkill:
                    NProperty.NAction.IExtra extraSkill = stock;
                    // The using block disposes the skill stock when it exits, including on the
                    // early return for a dead agent.
                    using (extraSkill)
                    {
                        if (NActionType.ExtraDead == agent.ActionNew.ExtraType)
                            return;

                        if (NGameObject.NObject.Static.Instance.Global.ActionRevise)
                        {
                            var skillCasting = stock as NProperty.NAction.NExtra.Skill;

                            // A late skill is shifted so it starts at LastUpdateTick, with EndTick
                            // moved by the same diff, e.g. FromTick 2000, EndTick 2600,
                            // LastUpdateTick 2050 give 2050 and 2650.
                            if (skillCasting.FromTick < agent.ActionNew.LastUpdateTick)
                            {
                                var diff = agent.ActionNew.LastUpdateTick - skillCasting.FromTick;

                                skillCasting.FromTick += diff;
                                skillCasting.EndTick += diff;
                            }
                        }

                        var continueSkill = false;

                        // A new stock with the same skill Index and Order as the one already
                        // running counts as a continuation, and effects are not spawned again for
                        // it.
                        if (null != agent.ActionNew.Stock.Extra && NActionType.ExtraSkill == agent.ActionNew.ExtraType)
                        {
                            var v1 = agent.ActionNew.Stock.Extra as NProperty.NAction.NExtra.Skill;
                            var v2 = stock as NProperty.NAction.NExtra.Skill;

                            if (v1.Index == v2.Index && v1.Order == v2.Order)
                            {
                                continueSkill = true;
                            }
                        }

                        var skillExtra = stock as NProperty.NAction.NExtra.Skill;

                        var skill = ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer
                                                .SearchIndex(skillExtra.Index);

                        // Order selects the skill state by position in the skill's active state
                        // list. A null state is only logged, and the skill is still set with no
                        // effects spawned.
                        var skillState = skill.Active.State.ElementAt((int) skillExtra.Order);

                        agent.SkillState = skillState;
                        
                        if (skillState == null)
                            UnityEngine.Debug.Log($"Action SetExtra NULL Skill State : skill:{skillExtra.Index}, order:{skillExtra.Order}");

                        // SkillActionFrame is bumped before the skill is set and then passed to
                        // every effect spawned below, tying those effects to this activation.
                        ++agent.SkillManager.SkillActionFrame;
                        NAction.NExtra.Skill.Set(agent, skillExtra, skill.AttackKey);

                        // Effects spawn only when a state exists, the stock allows effects, the
                        // skill is not a continuation and it has not already ended on the server
                        // clock. Each effect's time is ServerTick plus its TimeLength.
                        if (null != skillState && !(skillExtra.NotEffect || continueSkill) && skillExtra.EndTick > Logic.Static.Entity.ServerTick)
                        {
                            var skillYard = Logic.Static.Entity.ServerTick;
                            var isOptionalEffect = false;

                            // Optional effects whose battler option condition is true are spawned.
                            // If at least one is spawned, the regular effect list is skipped.
                            foreach (var iter in skillState.Activator.OptionalEffect)
                            {
                                if (!agent.LogicAgent.Property.Battler.Option.GetBoolean(iter.eCondition))
                                    continue;

                                isOptionalEffect = true;
                                EffectNew.SkillLoad(iter.Index, agent, skillYard + iter.TimeLength, skillExtra.Index,
                                               skillExtra.Order, agent.SkillManager.SkillActionFrame);
                            }

                            if (false == isOptionalEffect)
                            {
                                // With EffectRandom set, one regular effect is chosen at random
                                // only when there are more than one; with zero or one entries this
                                // branch spawns nothing. Without EffectRandom every regular effect
                                // is spawned.
                                if (skillState.Activator.EffectRandom)
                                {
                                    var effectCount = skillState.Activator.Effect.Count;

                                    if (1 < effectCount)
                                    {
                                        var effectRand = UnityEngine.Random.Range(0, effectCount);

                                        var randEffect = skillState.Activator.Effect[effectRand];

                                        EffectNew.SkillLoad(randEffect.Index, agent, skillYard + randEffect.TimeLength,
                                                       skillExtra.Index, skillExtra.Order,
                                                       agent.SkillManager.SkillActionFrame);
                                    }
                                }
                                else
                                {
                                    foreach (var iter in skillState.Activator.Effect)
                                    {
                                        EffectNew.SkillLoad(iter.Index, agent, skillYard + iter.TimeLength, skillExtra.Index,
                                                       skillExtra.Order, agent.SkillManager.SkillActionFrame);
                                    }
                                }
                            }

                            // The additional effect is independent of the choice above and spawns
                            // whenever it exists and its condition option is true.
                            if (!skillState.Activator.AdditionalEffect.Null &&
                                agent.LogicAgent.Property.Battler.Option.GetBoolean(skillState.Activator.AdditionalEffect.eCondition))
                            {
                                EffectNew.SkillLoad(skillState.Activator.AdditionalEffect.Index, agent,
                                               skillYard + skillState.Activator.AdditionalEffect.TimeLength,
                                               skillExtra.Index, skillExtra.Order,
                                               agent.SkillManager.SkillActionFrame);
                            }
                        }

                        // Only the locally controlled agent starts the attack timer for skills
                        // with an attack key, and sends a reserved skip-activator request,
                        // clearing the reservation so it is sent once.
                        if (NAction.Common.IsAI(agent) == false)
                        {
                            if (skill.AttackKey != -1)
                            {
                                NGameObject.NObject.Static.Instance.Field.AttackTimer.Start(skill.Logic.Active.TimeLength);
                            }

                            if (Logic.Static.Entity.User.Skill.ReserveSkipActivator)
                            {
                                Logic.NPerform.NGame.NSkill.CN_SkipActivator.Send(skillExtra.Index);
                                Logic.Static.Entity.User.Skill.ReserveSkipActivator = false;

                                SkillPreProcess.SkipActivatorForButton();
                            }
                        }
                    }
                    break;

                case NActionType.ExtraRide:
                    if (NActionType.ExtraDead == agent.ActionNew.ExtraType)
                    {
                        stock.Dispose();
                        return;
                    }
                    if (agent == NGameObject.NObject.Static.Instance.Field.PC)
                        NGameObject.NObject.Static.Instance.Field.SkillPreProcessor.CloseSkill();
                    agent.ActionNew.SetExtra(stock, NAction.NExtra.Static.Ride);

                    // The vehicle shown comes from the ride item's paired item. A missing ride
                    // item returns after binding, without changing visuals.
                    var rideStock = stock as NProperty.NAction.NExtra.Ride;
                    var rideItem = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(rideStock.Index);
                    
                    if (null == rideItem)
                        return;
                    
                    if (!rideItem.Vehicle.Null)
                    {
                        var clothesItem = rideItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                        if (null != clothesItem)
                        {
                            var vehicleFw = clothesItem.Vehicle.Code;

                            if (null != vehicleFw)
                            {
                                NGameProcess.NCreature.Character.UpdateVehicle(agent.Creature, vehicleFw);

                                // The enter effect plays only if the ride began less than 1000
                                // ticks ago. FromTick 5000 plays at ServerTick 5600 but not at
                                // 6200, so rides already in progress on arrival skip it.
                                if ((rideStock.FromTick + 1000) > Logic.Static.Entity.ServerTick)
                                {
                                    var vehicleEnterFx = vehicleFw.EnterFx;

                                    if (null != vehicleEnterFx)
                                    {
                                        EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, vehicleEnterFx,
                                                             agent, agent.ActionNew.LookDirection);
                                    }
                                }
                            }
                        }
                    }

                    break;

                case NActionType.ExtraWings:
                    if (NActionType.ExtraDead == agent.ActionNew.ExtraType)
                    {
                        stock.Dispose();
                        return;
                    }

                    agent.ActionNew.SetExtra(stock, NAction.NExtra.Static.Wings);
                    break;

                default:
                    stock.Dispose();
                    Swift.Infra.Trace.Fail("Wrong Type : " + stock.Type);
                    break;
            }
        }

        /// <summary>
        /// Starts a stand at the walker's current relative x from LastUpdateTick, so it begins
        /// exactly where the last update ended.
        /// </summary>
        public static void SetStand(NGameObject.NObject.NField.Agent agent, bool direction, ushort motionIndex)
        {
            var baseX = (int) agent.ActionNew.Walker.Relative.x;
            var lastUpdateTick = agent.ActionNew.LastUpdateTick;

            NAction.NBase.Stand.Set(agent.ActionNew, lastUpdateTick, baseX, direction, motionIndex);
        }

        public static void SetMoveDirection(NGameObject.NObject.NField.Agent agent, bool direction, int speed,
                                            bool lookDirection)
        {
            // Directional movement starts from the current relative x at LastUpdateTick.
            var baseX = (int) agent.ActionNew.Walker.Relative.x;
            var lastUpdateTick = agent.ActionNew.LastUpdateTick;

            NAction.NBase.MoveDirection.Set(agent.ActionNew, lastUpdateTick, baseX, direction, speed, lookDirection);
        }

        // 움직임
        public static void SetMoveTo(NGameObject.NObject.NField.Agent agent, ulong toTick, int toX)
        {
            // Movement toward toX by toTick, starting from the current relative x at
            // LastUpdateTick.
            var baseX = (int) agent.ActionNew.Walker.Relative.x;
            var lastUpdateTick = agent.ActionNew.LastUpdateTick;

            NAction.NBase.MoveTo.Set(agent.ActionNew, lastUpdateTick, baseX, toTick, toX);
        }

        public static void SetRise(NGameObject.NObject.NField.Agent agent, int speed, int height, int afterFallSpeed)
        {
            // A plain rise starts at the walker's relative y with no effect, servant motion 0 and
            // no down-jump.
            var fromTick = agent.ActionNew.LastUpdateTick;
            var fromY = (int) agent.ActionNew.Walker.Relative.y;
            var effectIndex = 0;
            var baseServantChangeMotion = 0;
            var downJump = false;

            NAction.NJump.Rise.Set(agent.ActionNew, fromTick, fromY, speed, height, effectIndex, baseServantChangeMotion, downJump, afterFallSpeed);
        }

        public static void SetRiseWithSecondJump(NGameObject.NObject.NField.Agent agent, int speed, int height, int baseHeight, int effectIndex, int afterFallSpeed)
        {
            // Starts from the same tick and relative y as SetRise, with down-jump off.
            var fromTick = agent.ActionNew.LastUpdateTick;
            var fromY = (int)agent.ActionNew.Walker.Relative.y;
            bool downJump = false;

            NAction.NJump.Rise.Set(agent.ActionNew, fromTick, fromY, speed, height, baseHeight, effectIndex, downJump, afterFallSpeed);
        }

        public static void SetRiseWithDownJump(NGameObject.NObject.NField.Agent agent, int speed, int height, int afterFallSpeed)
        {
            var fromTick = agent.ActionNew.LastUpdateTick;
            var fromY = (int)agent.ActionNew.Walker.Relative.y;
            var effectIndex = 0;
            var baseServantChangeMotion = 0;
            var downJump = true;

            // Marks the current land cell as skipped before the rise, so the later fall passes
            // through the platform being dropped from.
            var cell = agent.ActionNew.Walker.Cell;
            if (cell != null)
            {
                if (cell.Type == Cell.EType.Land)
                {
                    agent.ActionNew.Walker.SkipLandCell = cell;
                }
            }

            NAction.NJump.Rise.Set(agent.ActionNew, fromTick, fromY, speed, height, effectIndex, baseServantChangeMotion, downJump, afterFallSpeed);

        }

        public static void SetVertical(NGameObject.NObject.NField.Agent agent, bool direction, int speed)
        {
            var lastUpdateTick = agent.ActionNew.LastUpdateTick;
            // Vertical movement starts from the walker's absolute y, unlike the other helpers,
            // which use relative coordinates.
            var fromY = (int) agent.ActionNew.Walker.Absolute.y;

            NAction.NBase.Vertical.Set(agent.ActionNew, lastUpdateTick, fromY, direction, speed);
        }

        public static void SetFall(NGameObject.NObject.NField.Agent agent, int speed, int height, int interpolateDiffY, bool withMove,
                                   int withMoveFromOffset, bool withSecondJump, int effectIndex, int afterFallSpeed, bool useAccel, uint stayTimeLength)
        {
            var fromTick = agent.ActionNew.LastUpdateTick;
            var fromY = (int) agent.ActionNew.Walker.Relative.y;
            var baseX = (int) agent.ActionNew.Walker.Relative.x;

            // A fall without horizontal motion first resets the walker to the air at its current
            // x, with interpolateDiffY as the vertical offset. With motion, SetJump performs the
            // walk and reset when the stock is bound.
            if (false == withMove)
            {
                NPhysics.NMatrix.Static.Command.ResetAir(agent.ActionNew.Walker, baseX, 0, interpolateDiffY);
            }

            NAction.NJump.Fall.Set(agent.ActionNew, fromTick, fromY, speed, height, interpolateDiffY, withMove, withMoveFromOffset,
                                   withSecondJump, effectIndex, afterFallSpeed, useAccel, stayTimeLength);
        }

        /// <summary>
        /// Down-jump is refused while any jump is in progress and when the current cell does not
        /// allow it.
        /// </summary>
        public static bool CanDownJump(NGameObject.NObject.NField.Agent agent)
        {
            if (agent.ActionNew.Stock.Jump.IsJumping)
                return false;

            if (!agent.ActionNew.Walker.Cell.DownJump)
                return false;

            return true;
        }

        public static void RestoreSlowToNormal(NGameObject.NObject.NField.Agent agent)
        {
            // fakeServerTick is how far the slowed clock fell behind the server, e.g. ServerTick
            // 10000 and FakeTick 9400 give 600. The deadlines below are pushed forward by that
            // amount so actions continue at normal speed from now.
            var fakeServerTick = (ulong) (Logic.Static.Entity.ServerTick -
                                          NGameObject.NObject.Static.Instance.Field.TimeSlow.FakeTick);

            var action = agent.ActionNew;

            // Directional movement is restarted at the current server tick from the current x
            // rather than shifted, keeping its direction, speed and look direction.
            if (NActionType.BaseMoveDirection == action.BaseType)
            {
                var baseMoveDirection = action.Stock.Base as NProperty.NAction.NBase.MoveDirection;
                NAction.NBase.MoveDirection.Set(agent.ActionNew, Logic.Static.Entity.ServerTick, (int) agent.ActionNew.Walker.Relative.x,
                                                baseMoveDirection.Direction, baseMoveDirection.DirectionSpeed,
                                                baseMoveDirection.LookDirection);
            }

            if (NActionType.BaseSkillDistance == action.BaseType)
            {
                var baseSkillDistance = action.Stock.Base as NProperty.NAction.NBase.SkillDistance;
                baseSkillDistance.ToTick += fakeServerTick;
            }

            if (NActionType.JumpFall == action.JumpType)
            {
                var jumpFall = action.Stock.Jump as NProperty.NAction.NJump.Fall;
                jumpFall.FromTick += fakeServerTick;
            }

            if (NActionType.JumpRise == action.JumpType)
            {
                var jumpRise = action.Stock.Jump as NProperty.NAction.NJump.Rise;
                jumpRise.FromTick += fakeServerTick;
            }

            if (NActionType.ExtraSkill == action.ExtraType)
            {
                var extraSkill = action.Stock.Extra as NProperty.NAction.NExtra.Skill;
                extraSkill.EndTick += fakeServerTick;
            }

            // The action is marked as updated up to the real server tick so the next Update
            // resumes from there.
            action.LastUpdateTick = (ulong) Logic.Static.Entity.ServerTick;
        }

        /// <summary>
        /// True only when at least one suit slot's paired item carries vehicle data and the action
        /// is in a ride state.
        /// </summary>
        public static bool IsRiding(NGameObject.NObject.NField.Agent agent)
        {
            var suit = agent.LogicAgent.Property.Suit;
            var vehicle = false;

            foreach (var iter in suit.SlotTree)
            {
                var clothesItem = iter.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                if (clothesItem.Vehicle.Null)
                    continue;

                vehicle = true;
            }

            if (false == vehicle)
                return false;

            if (false == agent.ActionNew.IsRide)
                return false;

            return true;
        }
    }
}
