/*
 * Handles the attack button. A press releases auto mode and, for a riding agent whose
 * Stock.Base.IsHorizontal is set, sends a ride-leave request. Hover performs the attack: after
 * navigation, lock, IsHorizontal, ride and teleport checks, it first tries a skill bound to the
 * button. Failing that, it takes the job's next basic skill, possibly switched, detects a target,
 * sends the use request and runs skill pre-processing.
 */
using UnityEngine;
using System.Linq;
using Logic.NPerform.NGame.NSkill;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using static NGameObject.NObject.NField.Control;

namespace NGameProcess.NField.NHandler.NControl
{
    internal class Attack : NBase.NObject.IHandler
    {
        public Attack()
        {
        }

        public void OnDown()
        {
            // Auto mode is released on every press, before the lock check.
            Common.ReleaseAuto();

            NGameObject.NObject.NField.Control control = NGameObject.NObject.Static.Instance.Field.Control;
            if ( control.IsLock( ControlType.Attack ) )
            {
                return;
            }

            NGameObject.NObject.NField.Agent pcAgent = NGameObject.NObject.Static.Instance.Field.PC;
            // Nothing more happens unless the base action state reports IsHorizontal.
            if ( false == pcAgent.ActionNew.Stock.Base.IsHorizontal )
            {
                return;
            }

            // A press while riding only requests leaving the ride; OnHover also returns early for
            // riding agents.
            if ( pcAgent.ActionNew.IsRide )
            {
                QA_RideLeave.Send();
                return;
            }
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
            // 퀘스트 길찾기 기능 수행 중엔 공격이 불가능
            if ( NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying )
            {
                return;
            }

            // 락 체크, 스킬을 사용 가능 한 상태인지 체크한다
            if ( !Common.CheckButtonLockAndExtraSkill( BinaryActive.EButtonType.Attack , ControlType.Attack ) )
            {
                return;
            }

            NGameObject.NObject.NField.Agent pcAgent = NGameObject.NObject.Static.Instance.Field.PC;
            if ( false == pcAgent.ActionNew.Stock.Base.IsHorizontal )
            {
                return;
            }

            if ( pcAgent.ActionNew.IsRide )
            {
                return;
            }

            // Attacks are ignored until the teleport end time has passed on the server tick clock.
            if ( NGameObject.NObject.Static.Instance.Field.Toggle.TeleportEndTime > Logic.Static.Entity.ServerTick )
            {
                return;
            }

            bool skillStarted = false;
            // When a skill assigned to the attack button starts, the basic attack is skipped.
            if ( true == Common.StartSkillFromButton( BinaryActive.EButtonType.Attack , out skillStarted ) )
            {
                return;
            }

            // The job's basic skill is picked by the attack timer's NextType, used as an index
            // into SkillBase.
            Logic.NTable.NFlyweight.NCharacter.Job.Flyweight.SkillElement skillElem = Logic.Static.Entity.User.Property.Player.Job.SkillBase.ElementAt( (int)NGameObject.NObject.Static.Instance.Field.AttackTimer.NextType );

            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight = skillElem.Flyweight;
            // The cooldown check below uses the base skill's index, while targeting and the
            // request use the switched skill.
            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight useFlyweight = Common.GetSwitchSkill( skillFlyweight );

            if ( NGameObject.NObject.Static.Instance.Field.SkillCoolTime.IsProgress( skillFlyweight.Index ) )
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify( "Common_CoolTime" );
                return;
            }

            // A switched skill without active data is not used.
            if ( useFlyweight.Active.Null )
            {
                return;
            }

            NGameObject.NObject.NField.NAgent.Action action = pcAgent.ActionNew;

            Logic.NFeature.NResult.Target target;
            // Finds a target from the agent's position, facing and aim angle, using the skill's
            // target rule.
            ClientLogic.NAction.TargetDetector.Execute( pcAgent.transform.position , action.LookDirection , pcAgent.SkillAim.GetAngle() , useFlyweight.Active.Target , out target );
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            int entityX = (int)field.PC.transform.position.x;
            int entityY = (int)field.PC.transform.position.y;

            // On a successful send, skills are locked, the target change is stamped with the
            // current server tick and direction, and an agent that is not jumping is set to stand
            // at its relative x.
            if ( true == CN_UseBase.Send( entityX , entityY , action.Stock.Base.LookDirection , useFlyweight.Index , target ) )
            {
                NGameObject.NObject.Static.Instance.Field.Control.SetSkillLock();

                action.ChangeTargetTick = Logic.Static.Entity.ServerTick;
                action.ChangeTargetDirection = action.Stock.Base.Direction;

                if ( false == pcAgent.ActionNew.Stock.Jump.IsJumping )
                {
                    NFunction.NAction.NBase.Stand.Set( pcAgent.ActionNew , Logic.Static.Entity.ServerTick , (int)pcAgent.ActionNew.Walker.Relative.x , pcAgent.ActionNew.BaseDirection , 0 );
                }
            }

            // Pre-processing runs whether or not the send succeeded.
            NGameProcess.NField.NFunction.SkillPreProcess.Execute( useFlyweight , skillFlyweight , target , 0 , true , false );
        }

        public void OnUp()
        {
        }
    }
}
