/*
 * Shared attack resolution for hit calculators. AttackExecute looks up the hit effect for the
 * command's attack data, then walks every contact in the pre-processing result, keeps only those
 * the private attack check accepts, and for each records the hit on the result and spawns a hit
 * effect. The attack check rejects disabled, dead or damage-immune defenders and targets the
 * relative selector refuses, and may show a star force warning as a side effect without blocking
 * the hit. The hit counters and hit agent list on the result are shared state that later steps
 * read.
 */
using System;
using System.Linq;
using Command = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative;
using NGameObject.NObject.NField.NSkillPreProcessor;
using UnityEngine;
using Frame = ClientLogic.NXml.DummyAnimation.Frame;
using NGameProcess.NField.NFunction.NUI;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// 계산기 공용
    /// </summary>
    public static class Common
    {
        #region static methods
        /// <summary>
        /// 공격 가능 여부 판정
        /// </summary>
        private static bool attack(
            ulong tick,
            Logic.NFeature.IAgent attacker, 
            Logic.NFeature.IAgent defender,
            Logic.NTable.NSubFlyweight.Attack.BinaryFlyweight attackFlyweight,
            Logic.NFeature.NResult.Target target)
        {
            // Either side having its battler disabled ends the check before the defender's pair is
            // touched.
            if (    false == attacker.Property.Battler.IsEnable 
                ||  false == defender.Property.Battler.IsEnable)
            {
                return false;
            }

            // The defender's pair is cast to the field Agent to read its live action state; a dead
            // defender gets no hit even while its logic side is still enabled.
            Agent da = defender.Pair as Agent;
            if (da.ActionNew.IsDead)
            {
                return false;
            }

            // The NotDamage option on the defender makes it immune to every hit taken through this
            // path.
            if (defender.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.NotDamage))
            {
                return false;
            }
            
            // The attack data's relative rule decides, at the contact's own tick, whether this
            // attacker may select this defender.
            IRelative ir = attackFlyweight.Relative as IRelative;
            if (false == ir.CanSelect(tick, attacker, defender))
            {
                return false;
            }
            
            // 스타포스가 부족하면 스타포스 게이지와 경고 메세지를 출력한다.
            if (0 < Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count)
            {
                // The warning runs only when the attacker has a field Agent pair; if the user's
                // star force count is below the world's required count, the gauge timer is reset,
                // its visible time set to 2 and a system message shown, and the hit still goes
                // ahead.
                Agent ea =  attacker.Pair as Agent;
                if (null != ea)
                {
                    int count = Logic.Static.Entity.User.Property.Battler.Result.StarforceCount;
                    int inu = Logic.Static.Entity.User.Property.World.GetStarForceCount();
                    if (count < inu)
                    {
                        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                        if (null != field)
                        {
                            NGameObject.NControl.MainInterface mi = field.MainInterface.Control;
                            if (null != mi)
                            {
                                mi.StarforceGauge.InitTimer();
                                mi.StarforceGauge.SetVisibleTime(2);
                            }
                        }
                        SystemMessage.Notify("StarForceField_Difficult_To_Hunt");
                    }
                }
            }
            // Reaching here means the hit counts, with or without the star force warning.
            return true;
        }

        /// <summary>
        /// 실행
        /// </summary>
        public static void AttackExecute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            Logic.NTable.NSubFlyweight.Attack.BinaryFlyweight attackCalculate = flyweight.calculate.Attack;
            // A missing effect aborts the whole call before any contact is examined, so no hit
            // count or hit agent is recorded even for valid contacts.
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight ef = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(attackCalculate.Effect);
            if (null == ef)
            {
                return;
            }
            // The attacker's field Agent supplies the logic agent for the checks, the look
            // direction and the handle for the effects.
            Agent attacker = result.attacker.Pair as Agent;

            foreach (PreProcessingResult.Contact contact in result.ContactList)
            {
                if (false == attack(
                    contact.tick,
                    attacker.LogicAgent, contact.agent, 
                    attackCalculate, result.target))
                {
                    continue;
                }
                
                // Counters change only for accepted contacts; LastAttackHitTick keeps the largest
                // contact tick seen, so contacts at 120, 90 and 150 leave it at 150 when it
                // started lower.
                result.AttackHitCount++;
                
                if (result.LastAttackHitTick < contact.tick)
                {
                    result.LastAttackHitTick = contact.tick;
                }

                result.HitAgentList.Add(
                    new PreProcessingResult.AgentInfo(contact.agent, contact.hitOffset)
                    );

                Agent da = contact.agent.Pair as Agent;
                bool posCamera = true;
                // Offset added to the defender position for monsters with animation data; when no
                // current frame is found it stays (0, 100, -20). For other agents posCamera stays
                // true and this value is unused.
                Vector3 hitAdd = new Vector3(0, 100, -20);
                // 트리인 경우 나무 오프셋을 사용하기 위해서 다른 계산
                // hitAdd에 나무 타격위치 넣어준다.
                if( da.LogicAgent.Type == Logic.NFeature.NAgent.Type.Monster )
                {
                    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight df = da.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                    if( df != null && df.AnimationData != null )
                    {
                        Frame frame = DummyAnimation.GetCurFrame( da );
                        if( frame != null)
                        {
                            Vector2 off = Vector2.zero;
                            // TryGetValue leaves off as Vector2.zero when the hit offset key is
                            // missing, so hitAdd becomes (0, 0, -20); a found entry replaces x and
                            // y while z stays -20.
                            frame.treeHitOffsets.TryGetValue( (int)contact.hitOffset.offset, out off );
                            hitAdd.x = off.x;
                            hitAdd.y = off.y;
                        }
                        // Any monster with animation data switches to the position-based effect,
                        // even when no frame was found.
                        posCamera = false;
                    }
                }
                // 일단은 타격대상만 다른계산을 하지만 전체에 적용하려면 else를 사용한 곳은 바꿔야 됨.
                if( posCamera )
                {
                    // Agent-following hit effect started at the contact tick, facing the
                    // attacker's look direction and split by SplitCount.
                    EffectNew.SplitHitAgentLoad(
                    contact.tick,
                    ef, 
                    da, 
                    attacker, 
                    attacker.ActionNew.LookDirection,
                    attackCalculate.SplitCount);
                }
                else
                {
                    // Position-based effect placed at the defender's transform plus hitAdd; it
                    // starts at the command tick rather than the contact tick and carries the
                    // attacker's logic handle.
                    EffectNew.SplitNormalPositionLoad( 
                    tick,
                    ef,
                    da.transform.position + hitAdd,
                    attacker.ActionNew.LookDirection,
                    0,
                    attacker.LogicAgent.Handle,
                    true,
                    attackCalculate.SplitCount);
                }

                
            }/* foreach (PreProcessingResult.Contact contact in result.ContactList) */
        }
        #endregion
    }
}
