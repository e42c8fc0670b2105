/*
 * Quick buff button for one skill. OnDown runs a chain of guards, each of which returns early:
 * control lock, facing, the ExtraType 3 state, riding, teleport, cool time, deck, jump or ground,
 * portal, guild agit, town, field limits, mana and state. Only after all of them does it find a
 * target and send the use request. OnUp resets the buff deck timer and sets the skip-activator
 * reservation. In the ExtraType 3 state it also sends a skip-activator request for the running
 * skill.
 */
using System;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class UseQuickBuff : NBase.NObject.IHandler
    {
        /// <summary>
        /// The skill this button uses. Index keys the cool time and the auto reservation;
        /// Logic.Index keys the skill deck.
        /// </summary>
        private ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight;
        public UseQuickBuff (ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight)
        {
            this.flyweight = flyweight;
        }

        public void OnDown()
        {
			// Called before any guard, so it runs on every press even when a later check stops the
			// skill. Its result is used only in the ExtraType 3 branch.
			bool isReleaseAuto = Common.ReleaseAuto();

            if (NGameObject.NObject.Static.Instance.Field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Skill))
                return;

            NGameObject.NObject.NField.Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
            
			// 현재 정면 방향이 아니면 더이상 진행하지 않는다.
            if (!pc.ActionNew.Stock.Base.IsHorizontal)
                return;

            // 오토스킬이면 현재 사용할 수 없음. 설정 가능
            if (3 == pc.ActionNew.ExtraType)
            {
				// In the ExtraType 3 state the skill is only reserved, and only when ReleaseAuto
				// returned true. This press never uses it directly.
				if (isReleaseAuto) {
					Logic.NPerform.NGame.NSkill.CN_ReserveAuto.Send(flyweight.Index);
				}

				return;
            }
            
			// 라이딩 상태면 우선 라이딩부터 해제 한다.
			if (pc.ActionNew.IsRide)
            {
                // A chair ride is left by request and the press ends; any other vehicle shows a
                // message. In both cases the skill needs a later press.
                if (pc.LogicAgent.Property.Suit.RideType == Logic.NFeature.NProperty.Suit.VehicleType.Chair)
                {
                    Logic.NPerform.NGame.NSkill.QA_RideLeave.Send();
                }
                else
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Skill_CanNotUseWithRiding");
                }
                return;
            }

            // 텔레포트 중일 때
            if (Logic.Static.Entity.ServerTick < NGameObject.NObject.Static.Instance.Field.Toggle.TeleportEndTime)
                return;

            // 쿨 타임이 아직 진행중일 때
            if (NGameObject.NObject.Static.Instance.Field.SkillCoolTime.IsProgress(flyweight.Index))
            {
                // The cool time is looked up by flyweight.Index, not by Logic.Index.
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Common_CoolTime");
                return;
            }

            // 스킬이 deck에 없으면 못씀.
			if (!Logic.Static.Entity.User.SkillDeck.SkillTree.ContainsKey((uint)flyweight.Logic.Index))
                return;

			// 정의되지 않은 스킬이면 쓸 수 없음.
			if (flyweight.Active.Null)
				return;

			// 점프 중일 때
			if (pc.ActionNew.Stock.Jump.IsJumping && !flyweight.Logic.Active.Jump) {
				// A jumping PC needs the skill's Jump flag, and the next check needs Ground when
				// the PC is on the floor.
				return;
			}

			// 평지에 있을때
			if (!pc.ActionNew.Stock.Jump.IsJumping && !flyweight.Logic.Active.Ground) {
				return;
			}

			// 워프 게이트 안에 있음
			if (null != pc.warpgate) {
				// Inside a warp gate, only skills with PortalArea are allowed.
				if (!flyweight.Logic.Active.PortalArea) {
					NFunction.NUI.SystemMessage.Notify("MysticDoor_Portal");
					return;
				}
			}

			// 길드 아지트라면
			if (NGameObject.NObject.Static.Instance.Field.World.Flyweight.Logic.Emigrater.eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.GuildAgit) {
				// A guild agit blocks every quick buff. The message text and its type are looked
				// up by the same code in two tables.
				var systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Common_CantUseArea");
				var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Common_CantUseArea");
				NFunction.NUI.SystemMessage.Notify(languageFlyweight.Msg.Value, systemMessageFlyweight.MessageType.Flyweight);
				return;
			}

			if (!flyweight.Logic.Active.TownArea) { // 마을에서 사용 가능하지 않음
				// A town blocks only skills without TownArea.
				ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight = NGameObject.NObject.Static.Instance.Field.World.Flyweight;
				if (worldFlyweight.Town) {
					NFunction.NUI.SystemMessage.Notify("MysticDoor_Town");
					return;
				}
			}

			// 제한되는 필드가 있고
			if (0 < flyweight.Logic.Active.LimitField.Count) {
				// 위치한 필드타입의 값이 스킬 속성에 포함되지 않으면
				bool ok = true;
				// LimitField lists the field types where the skill may be used. ok starts true and
				// turns false on a match: with a list of A and B, field A passes and field C shows
				// the not-field message.
				foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.LimitFieldElement limitFieldType in flyweight.Logic.Active.LimitField) {
					if (NGameObject.NObject.Static.Instance.Field.World.Flyweight.Logic.Emigrater.eType == limitFieldType.eType) {
						ok = false;
						break;
					}
				}

				if (ok) {
					// 사용 불가능한 필드
					NFunction.NUI.SystemMessage.Notify("MysticDoor_NotField");
					return;
				}
			}

			// Mana is checked before state, and only the mana failure shows a message here.
			if (!NFunction.SkillPreProcess.CheckNeedMana(flyweight.Logic)) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Skill_LackMana");
                return;
            }

            if (!NGameProcess.NField.NFunction.SkillPreProcess.CheckValidState(flyweight.Logic, 0))
                return;

            // 적 찾기.
            Logic.NFeature.NResult.Target rTarget;
            // The target search uses the PC position, look direction, aim angle and the skill's
            // target rule. rTarget goes both to the send and to the pre-process.
            ClientLogic.NAction.TargetDetector.Execute(NGameObject.NObject.Static.Instance.Field.PC.transform.position, pc.ActionNew.LookDirection, pc.SkillAim.GetAngle(), flyweight.Logic.Active.Target, out rTarget);
            
            if(Logic.NPerform.NGame.NSkill.CN_UseAdvance.Send( (int)pc.transform.position.x, (int)pc.transform.position.y, pc.ActionNew.Stock.Base.LookDirection, flyweight.Logic.Index, rTarget ))
			{
				// Skills are locked, and a grounded PC is set standing at its current walker x,
				// only when Send returns true.
				NGameObject.NObject.Static.Instance.Field.Control.SetSkillLock();

                if (!pc.ActionNew.Stock.Jump.IsJumping)
                {
                    NFunction.NAction.NBase.Stand.Set(pc.ActionNew, Logic.Static.Entity.ServerTick, (int)pc.ActionNew.Walker.Relative.x, pc.ActionNew.BaseDirection, 0);
                }
            }

            // 원래는 castTag를 거는곳에서 해야 하지만 선행타격을 위한 처리
            NGameProcess.NField.NFunction.SkillPreProcess.Execute(flyweight.Logic, flyweight.Logic, rTarget, 0, true, false);

			// Records the tick of this target change and the PC's current base direction.
			pc.ActionNew.ChangeTargetTick = Logic.Static.Entity.ServerTick;
			pc.ActionNew.ChangeTargetDirection = pc.ActionNew.Stock.Base.Direction;

			// OnDown clears the skip-activator reservation and OnUp sets it, so it stays set after
			// each release unless the ExtraType 3 branch clears it.
			Logic.Static.Entity.User.Skill.ReserveSkipActivator = false;
		}
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
			NGameObject.NObject.NField.Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
			// The buff deck timer is reset on every release, before the dead check.
			if (pc != null && null != pc.BuffDeck)
				pc.BuffDeck.InitTimer();

			Logic.Static.Entity.User.Skill.ReserveSkipActivator = true;

            NGameObject.NObject.NField.Agent rPC = NGameObject.NObject.Static.Instance.Field.PC;
            // A dead PC skips the skip-activator request, and the reservation set just above stays
            // set.
            if (rPC.ActionNew.IsDead)
                return;

			if (3 == rPC.ActionNew.ExtraType)
			{
				// Assumes Extra is a Skill in this state; its Index names the skill whose
				// activator is skipped.
				Logic.NFeature.NProperty.NAction.NExtra.Skill rSkillExtra = rPC.ActionNew.Stock.Extra as Logic.NFeature.NProperty.NAction.NExtra.Skill;
				
				// 2. 패킷 전송
				Logic.NPerform.NGame.NSkill.CN_SkipActivator.Send(rSkillExtra.Index);

				// After the request is sent, the reservation is cleared and the button's own skip
				// processing runs.
				Logic.Static.Entity.User.Skill.ReserveSkipActivator = false;
				NFunction.SkillPreProcess.SkipActivatorForButton();
			}
        }
    }
}
