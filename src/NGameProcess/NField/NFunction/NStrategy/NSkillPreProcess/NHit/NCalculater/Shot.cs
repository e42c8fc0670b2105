/*
 * Calculator that fires projectiles and schedules their results. Travel time comes from distance
 * and the table's Speed, and each result is registered to land when the projectile arrives. With
 * no contacts it fires forward over the selector's front width if UseEmpty allows; with contacts
 * it fires one projectile per contact toward the defender's hit point. The table's eType picks a
 * plain delayed result, a limited attack along a line, or a curved shot toward a target position,
 * and eTarget picks what each per-contact result aims at. One marker from the field tags every
 * projectile and limited attack of a single call.
 */
using System;
using System.Linq;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Command = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NFeature.NResult;
using TShot = Logic.NTable.NFlyweight.NBattle.NResult.BinaryCalculate.TShot;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// 투사체 발사
    /// </summary>
    public class Shot : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public Shot() { }

        public string Type { get { return "Shot"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            // data carries Speed, Effect, ResultEffect, Result, LimitedAttackCount, UseEmpty,
            // UseCurvedReturn, eType and eTarget for this shot.
            TShot data = flyweight.calculate.Shot; 
            // A missing effect skips only the drawing of projectiles; results and limited attacks
            // are registered anyway.
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight indexEffect =  ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(data.Effect);

            Agent attacker = result.attacker.Pair as Agent;
            
            // The attacker's position, truncated to int, is the start point for every distance and
            // limited-attack line below.
            int x1 = (int)attacker.transform.position.x;
            int y1 = (int)attacker.transform.position.y;

            // The marker is allocated before the UseEmpty check, so a call that returns early
            // still consumes one.
            uint marker = NGameObject.NObject.Static.Instance.Field.AllocateMarker();
            
            if (0 == result.ContactList.Count)
            {
                // Without UseEmpty, a shot that touched nothing does nothing further.
                if (false == data.UseEmpty)
                {
                    return;
                }

                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.ISelecter go = flyweight.select.origin.Type as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.ISelecter;
                int frontMaxWidth = go.GetTargetFrontMaxWidth(result, flyweight.select);
                Target target;
                target = new Target();
                target.FrontMaxWidth = frontMaxWidth;
                target.Vertical = new Target.TVertical(result.target.Vertical.use, result.target.Vertical.up);
                // Integer arithmetic: a front width of 600 at Speed 1200 gives 600 * 1000 / 1200 =
                // 500; a Speed of 0 throws DivideByZeroException.
                uint interval = (uint)(frontMaxWidth * 1000 / data.Speed);
                
                if (TShot.EType.Normal == data.eType)
                {
                    if (null != indexEffect)
                    {
                        UnityEngine.Vector2 offset = UnityEngine.Vector2.zero;
                        
                        // The empty normal shot flies from the attacker to itself, with the front
                        // width as its reach.
                        Target.AgentInfo a = new Target.AgentInfo(attacker.LogicAgent, null);
                        
                        // 투사체 출력
                        EffectNew.BulletLoad(
                            tick,
                            indexEffect, attacker, 
                            attacker.ActionNew.LookDirection, 
                            a,  a, 
                            frontMaxWidth, interval, offset, 
                            marker, target.Vertical.use, target.Vertical.up);
                    }

                    // The result lands at the command tick plus travel time, with the width-only
                    // target.
                    SkillPreProcess.RegistResult(tick + interval, data.Result, target);
                }
                else if (data.eType == TShot.EType.LimitedAttack)
                {
                    if (null != indexEffect)
                    {
                        UnityEngine.Vector2 offset = UnityEngine.Vector2.zero;

                        Target.AgentInfo a = new Target.AgentInfo(attacker.LogicAgent, null);

                        // 투사체 출력
                        EffectNew.BulletLoad(
                            tick,
                            indexEffect, attacker,
                            attacker.ActionNew.LookDirection,
                            a, a,
                            frontMaxWidth, interval, offset,
                            marker, target.Vertical.use, target.Vertical.up);
                    }
                    
                    // The limited-attack line runs forward from the attacker by the front width:
                    // from x1 = 100 with width 600 it ends at 700 when LookDirection is true and
                    // at -500 otherwise, at the same y.
                    int x2 = x1 + frontMaxWidth;
                    if (false == attacker.ActionNew.LookDirection) x2 = x1 - frontMaxWidth;
                    int y2 = y1;
                    
                    // The limited attack gets both start and end ticks, the line, the hit limit,
                    // both effect indices cast to ushort and the shared marker.
                    SkillPreProcess.RegistLimitedAttackResult(
                        tick,
                        tick + interval,
                        target,
                        result,
                        data.Result,
                        data.LimitedAttackCount,
                        x1, y1, x2, y2,
                        (ushort)data.Effect, (ushort)data.ResultEffect,
                        marker);
                }
                else if (data.eType == TShot.EType.Curved)
                {
                    // The curve needs an effect and at least one position on the original target;
                    // its first position becomes both the curve end and the follow-up target's
                    // position. Otherwise the result is still registered, with a target that has
                    // no position.
                    if (null != indexEffect && 0 < result.target.PositionList.Count)
                    {
                        Target.Position tp = result.target.PositionList.ElementAt(0);
                        target.PositionList.Add(tp);
                        
                        UnityEngine.Vector3 end = new UnityEngine.Vector3(tp.X, tp.Y);
                        EffectNew.CurvedBulletLoad(tick, indexEffect, attacker, 
                            result.target.AttackerPosition, 
                            end, 
                            interval,
                            marker, result.target.AttackerDirection,
                            result.target.Vertical.use, data.UseCurvedReturn);
                    }

                    SkillPreProcess.RegistResult(tick + interval, data.Result, target);
                }

                return;
            }

            foreach (PreProcessingResult.Contact contact in result.ContactList)
            {
                Agent defender = contact.agent.Pair as Agent;

                Target target;
                target = new Target();
                target.AttackerPosition = result.target.AttackerPosition;
                target.AttackerDirection = result.target.AttackerDirection;
                // Unlike Indirect, vertical data is always copied to the per-contact target.
                target.Vertical = new Target.TVertical(result.target.Vertical.use, result.target.Vertical.up);
                // eTarget modes match Indirect: Actor adds the contact agent, Position the
                // truncated transform, ActorGroundPosition the walker cell, and Target reuses
                // result.target itself; other values leave the fresh target without agents or
                // positions.
                if (TShot.ETarget.Actor == data.eTarget)
                {
                    target.AgentList.Add(new Target.AgentInfo(
                        contact.agent, 
                        contact.hitOffset
                        ));
                }
                else if (TShot.ETarget.Position == data.eTarget)
                {
                    Target.Position position = new Target.Position();
                    position.X = (int)defender.transform.position.x;
                    position.Y = (int)defender.transform.position.y;
                    target.PositionList.Add(position);
                }
                else if (TShot.ETarget.ActorGroundPosition == data.eTarget)
                {
                    Target.Position position = new Target.Position();
                    position.X = defender.ActionNew.Walker.Cell.X;
                    position.Y = defender.ActionNew.Walker.Cell.Y;
                    target.PositionList.Add(position);
                }
                else if (TShot.ETarget.Target == data.eTarget)
                {
                    target = result.target;
                }

                UnityEngine.Vector2 offset = UnityEngine.Vector2.zero;
                
                // The end point is the defender's truncated position moved by the hit offset, when
                // there is one.
                int x2 = (int)defender.transform.position.x;
                int y2 = (int)defender.transform.position.y;
                if (null != contact.hitOffset)
                {
                    offset.x = contact.hitOffset.RelativeX;
                    offset.y = contact.hitOffset.RelativeY;
                    x2 += (int)offset.x;
                    y2 += (int)offset.y;
                }

                int x = x2 - x1;
                int y = y2 - y1;
                // Straight-line travel time: start (0, 0) and end (300, 400) give length 500, and
                // at Speed 1000 the interval is 500.
                double length = System.Math.Sqrt(x * x + y * y);
                uint interval = (uint)(length * 1000 / data.Speed);
                if (null != indexEffect)
                {
                    Target.AgentInfo? a = null;
                    if (null != attacker)
                    {
                        a = new Target.AgentInfo(attacker.LogicAgent, null);
                    }
                    // Each projectile goes from the attacker to the contact agent at its hit
                    // offset, starting at the contact tick with no forward width.
                    Target.AgentInfo b = new Target.AgentInfo(contact.agent, contact.hitOffset);

                    // 투사체 출력
                    EffectNew.BulletLoad(
                        contact.tick,
                        indexEffect, attacker, 
                        attacker.ActionNew.LookDirection, a, b, 
                        0, interval, offset, 
                        marker, result.target.Vertical.use, result.target.Vertical.up);
                }

                if (TShot.EType.Normal == data.eType)
                {
                    // Normal results land at the contact tick plus straight-line travel time,
                    // aimed at the per-contact target.
                    SkillPreProcess.RegistResult(contact.tick + interval, data.Result, target);
                }
                else if (data.eType == TShot.EType.LimitedAttack)
                {
                    // Limited shots on a contact end at the defender point computed above, and
                    // use result.target.
                    SkillPreProcess.RegistLimitedAttackResult(
                        contact.tick,
                        contact.tick + interval,
                        result.target,
                        result,
                        data.Result,
                        data.LimitedAttackCount,
                        x1, y1, x2, y2,
                        (ushort)data.Effect, (ushort)data.ResultEffect,
                        marker);
                }
                else if (data.eType == TShot.EType.Curved)
                {
                    
                    // 출력 위치와 궤적 슛 위치 따로 계산
                    // 출력위치는 기존 방식대로만 사용하고
                    // 궤적 슛은 다르게 계산해서 넣어준다.
                    UnityEngine.Vector3 cheepStartPos = result.target.AttackerPosition;

                    // With UseCurvedReturn the curve starts from the first position on the
                    // original target instead of the attacker position, and the direction is
                    // flipped below.
                    if (true == data.UseCurvedReturn)
                    {
                        if (0 < result.target.PositionList.Count)
                        {
                            Target.Position tp = result.target.PositionList.ElementAt(0);
                            cheepStartPos.x = tp.X;
                            cheepStartPos.y = tp.Y;
                        }
                    }

                    // Only targets with a position draw a curve, that is Position,
                    // ActorGroundPosition, or Target when result.target has positions; otherwise
                    // interval keeps the straight-line value from the contact distance.
                    if (0 < target.PositionList.Count)
                    {
                        Target.Position tp = target.PositionList.ElementAt(0);
                        UnityEngine.Vector3 end = new UnityEngine.Vector3(tp.X, tp.Y);

                        x = (int)(end.x - cheepStartPos.x);
                        y = (int)(end.y - cheepStartPos.y);
                        // The flight time is worked out again from the curve start; it times both
                        // the curved effect and its result from the command tick.
                        length = System.Math.Sqrt(x * x + y * y);
                        interval = (uint)(length * 1000 / data.Speed);

                        bool cheepDir = result.target.AttackerDirection;
                        if (true == data.UseCurvedReturn)
                        {
                            cheepDir = ! cheepDir;
                        }

                        // Curved effects start at the command tick, not the contact tick, matching
                        // the result registered below.
                        EffectNew.CurvedBulletLoad(tick, indexEffect, attacker,
                            cheepStartPos, end, 
                            interval,
                            marker, cheepDir,
                            result.target.Vertical.use, data.UseCurvedReturn);
                    }

                    SkillPreProcess.RegistResult(tick + interval, data.Result, target);
                }

                // Every contact is added to the hit agent list whichever eType ran.
                result.HitAgentList.Add(new PreProcessingResult.AgentInfo(contact.agent, contact.hitOffset));
            }
        }
    }
}
