/*
 * Handles the left direction button of the field controls, and keeps the same order of checks as
 * the other direction handlers. A press sets Field.Toggle.Left and reports the key to the server.
 * Common then lets that toggle combine with other buttons into bound skills and side-key choices.
 * After auto play is released and a running skill state takes its share of the press, the press
 * leaves a chair, fires a bound skill, or, on a second press within 0.2 seconds, uses the deck's
 * rush skill. Holding runs or turns the player left, and letting go stands the player facing left.
 */
using System;
using System.Linq;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using UIBase.NComponent;
using Logic.NFeature.NProperty.NAction.NBase;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using ClientLogic.NAction;
using Logic.NFeature.NResult;
using Target = Logic.NFeature.NResult.Target;
using UnityEngine;
using Logic.NTable.NFlyweight.NBattle;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NAction;
using NGameProcess.NField.NFunction.NAction.NBase;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl
{
	class Left : NBase.NObject.IHandler
	{
        /// <summary>
        /// Time.time of the last press that reached the double-tap test; it is compared with the
        /// next such press. Presses that return earlier leave it unchanged.
        /// </summary>
        private float pressTime;

		public Left()
		{
        }

        public void OnDown() 
		{
            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDirectionControlTick();

            // Set before any check, so StartSkillFromButton and CheckButtonLockAndExtraSkill, here
            // and in the other handlers, see left as held.
            NGameObject.NObject.Static.Instance.Field.Toggle.Left = true;
            Logic.NPerform.NGame.NUser.CN_KeyDown.Send(Logic.NPerform.NGame.NUser.CN_KeyDown.EType.Left, true);

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Common.ReleaseAuto();

            if (false == Common.CheckButtonLockAndExtraSkill(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Left, NGameObject.NObject.NField.Control.ControlType.Move))
            {
                return;
            }
            NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            // On a chair, left only asks the server to leave it and does nothing else.
            if (agent.ActionNew.IsRide && Logic.NFeature.NProperty.Suit.VehicleType.Chair == agent.LogicAgent.Property.Suit.RideType)
            {
                Logic.NPerform.NGame.NSkill.QA_RideLeave.Send();
                return;
            }

            // Until the teleport's end tick passes, a press neither fires skills nor counts toward
            // a double tap.
            if (Logic.Static.Entity.ServerTick < NGameObject.NObject.Static.Instance.Field.Toggle.TeleportEndTime)
            {
            	return;
            }

            bool isPushed;
			// A skill bound to left, alone or with a held key, takes the press before the rush is
			// tried.
			if (Common.StartSkillFromButton(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Left, out isPushed))
            {
                return;
            }

            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight = Logic.Static.Entity.User.SkillDeck.RushFlyweight;
            if (null == flyweight)
            {
                return;
            }
            // In the air the rush is allowed only when its active data permits use while jumping.
            if (agent.ActionNew.Stock.Jump.IsJumping && !flyweight.Active.Jump)
            {
                return;
            }

			if (NGameObject.NObject.Static.Instance.Field.SkillCoolTime.IsProgress(flyweight.Index))
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Common_CoolTime");
                return;
            }

            // Measured before pressTime is overwritten, so it is the gap to the previous counted
            // press.
            float limitTime = Time.time - pressTime;

            // The right button held at the same time keeps the run going instead of a dash.
            if (NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RightButton.Pressed)
            {
                return;
            }

            // Stored on every press that gets this far, so the very first press only arms the
            // double tap.
            pressTime = Time.time;

		    // Example: presses at 10.00 s and 10.15 s give 0.15, so the second press dashes; with
		    // 10.00 s and 10.30 s the gap is 0.30 and the second press only arms the next one.
		    if (0.2f < limitTime)
            {
                return;
            }
            if (agent.ActionNew.IsRide)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Skill_CanNotUseWithRiding");
                return;
            }

            if (false == NGameProcess.NField.NFunction.SkillPreProcess.CheckNeedMana(flyweight))
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Skill_LackMana");
                return;
            }

            if (false == NGameProcess.NField.NFunction.SkillPreProcess.CheckValidState(flyweight, 0))
            {
                return;
            }

            Target target;
			ClientLogic.NAction.TargetDetector.Execute(NGameObject.NObject.Static.Instance.Field.PC.transform.position, agent.ActionNew.LookDirection, agent.SkillAim.GetAngle(), flyweight.Active.Target, out target);
            // False here stands for facing left, where StartSkillFromButton sends the player's
            // current look direction.
            bool input = false;
            if (Logic.NPerform.NGame.NSkill.CN_UseAdvance.Send((int)NGameObject.NObject.Static.Instance.Field.PC.transform.position.x, (int)NGameObject.NObject.Static.Instance.Field.PC.transform.position.y, input, flyweight.Index, target))
            {
                // Only an accepted send locks skill input and, on the ground, resets the player to
                // a stand at the current x with the same base direction.
                NGameObject.NObject.Static.Instance.Field.Control.SetSkillLock();
                if (!agent.ActionNew.Stock.Jump.IsJumping)
                {
                    NGameProcess.NField.NFunction.NAction.NBase.Stand.Set(agent.ActionNew, Logic.Static.Entity.ServerTick, (Int32)agent.ActionNew.Walker.Relative.x, agent.ActionNew.BaseDirection, 0);
                }
            }

            // The local skill preprocessing runs after the send whatever it returned, followed by
            // a record of the tick and direction of the target change.
            NGameProcess.NField.NFunction.SkillPreProcess.Execute(flyweight, flyweight, target, 0, true, false);
            agent.ActionNew.ChangeTargetTick = Logic.Static.Entity.ServerTick;
            agent.ActionNew.ChangeTargetDirection = agent.ActionNew.Stock.Base.Direction;

            // The dash clears any reserved skip of an activator.
            Logic.Static.Entity.User.Skill.ReserveSkipActivator = false;
		}
		public void OnLongDown() { }

        /// <summary>
        /// Called while the button is held: turns the player to face left in the air, or runs
        /// left on the ground.
        /// </summary>
        public void OnHover()
		{
            // A move lock or a running quest navigation ignores holding, as does being on a rope
            // (ByMap) below.
            if (NGameObject.NObject.Static.Instance.Field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move))
            {
                return;
            }
            if (NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
            {
                return;
            }
            
            NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMap)
            {
                return;
            }

            // In the air the player keeps its path and only turns to face left. From a stand it
            // becomes the normal stand action, and a move keeps its direction and speed. The
            // server is told only when the look direction actually changes.
            if (agent.ActionNew.Stock.Jump.IsJumping)
            {
                bool look = false;
                if (look != agent.ActionNew.LookDirection)
                {
                    if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByStand)
                    {
                        NGameProcess.NField.NFunction.Action.SetStand(agent, look, (ushort)Logic.NConfig.Static.StandAction.Normal);
                        Logic.NPerform.NGame.NWorld.CN_LookDirection.Send(agent.ActionNew.LastUpdateTick, look);
                    }
                    else if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMove)
                    {
                        Logic.NFeature.NProperty.NAction.NBase.MoveDirection move = agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.MoveDirection;
                        NGameProcess.NField.NFunction.Action.SetMoveDirection(agent, agent.ActionNew.BaseDirection, move.DirectionSpeed, look);
                        Logic.NPerform.NGame.NWorld.CN_LookDirection.Send(agent.ActionNew.LastUpdateTick, look);
                    }
                }
            }
            else
            {
                // BaseDirection false is left here, matching the false passed to SetMoveDirection
                // below.
                if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMove && !agent.ActionNew.BaseDirection)
                {//달려가는 도중...
                    // Distance run since the move began: ticks from FromTick to the last update,
                    // times DirectionSpeed, over 1000. Example: 500 ticks at speed 200 give 100.
                    Logic.NFeature.NProperty.NAction.NBase.MoveDirection move = agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.MoveDirection;
                    uint elapseTick = (uint)(agent.ActionNew.LastUpdateTick - move.FromTick);
                    float moveX = (long)elapseTick * move.DirectionSpeed / 1000;
                    // While the run is shorter than half of MaxDistance, no new move is set or
                    // sent, so holding does not resend the same run on every call.
                    if (moveX < Logic.NFeature.NProperty.NAction.NBase.MoveDirection.MaxDistance / 2 )
                    {//뒤집기 한계치를 넘지 않는 경우.
                        return;
                    }
                }

                // Starts or restarts a leftward run at the battler's current speed and sends it
                // with the tick of the local change.
                NGameProcess.NField.NFunction.Action.SetMoveDirection(agent, false, Logic.Static.Entity.User.Property.Battler.Result.Speed, false);
                Logic.NPerform.NGame.NWorld.CN_Move.Send((int)agent.ActionNew.Walker.Relative.x, false, agent.ActionNew.LastUpdateTick);
            }
		}
		public void OnUp()
		{
            // The toggle and the key-up report are cleared before the lock checks, so a locked
            // release still stops left counting as held.
            NGameObject.NObject.Static.Instance.Field.Toggle.Left = false;
            Logic.NPerform.NGame.NUser.CN_KeyDown.Send(Logic.NPerform.NGame.NUser.CN_KeyDown.EType.Left, false);

            if (NGameObject.NObject.Static.Instance.Field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move))
            {
                return;
            }
            if (NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
            {
                return;
            }

            NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            // In the air, on a rope, in a warp or in a forced move, releasing left leaves the
            // movement as it is.
            if (agent.ActionNew.Stock.Jump.IsJumping)
			{
				return;
			}
            if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMap
                || agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByWarp
                || agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByForcedMove)
            {
                return;
            }

            // When already standing and facing left, no stand is sent again.
            if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByStand && !agent.ActionNew.BaseDirection)
            {
                return;
            }

            // Any other ground state, such as a run or a stand facing right, becomes a stand
            // facing left with stand action 0, sent with the x position and tick of that change.
            NGameProcess.NField.NFunction.Action.SetStand(agent, false, 0);
            Logic.NPerform.NGame.NWorld.CN_Stand.Send((int)agent.ActionNew.Walker.Relative.x, false, agent.ActionNew.LastUpdateTick);
        }
	}
}
