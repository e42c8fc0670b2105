/*
 * Calculator that turns a hit into a delayed follow-up result, optionally drawn as a projectile.
 * With no contacts it builds a target from the selector's front width and registers the follow-up
 * once at the command tick plus TimeLength. With contacts it builds one target per contact
 * according to the table's eTarget, draws a projectile to each agent in that target, records the
 * contact in the hit agent list and registers the follow-up at that contact's tick plus
 * TimeLength. Contacts are not passed through the attack checks used in Common.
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
using TIndirect = Logic.NTable.NFlyweight.NBattle.NResult.BinaryCalculate.TIndirect;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// 직접공격이 실패했을 때. 하위 결과를 실행한다.
    /// </summary>
    public class Indirect : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public Indirect() { }

        public string Type { get { return "Indirect"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            // indexCalculater holds the table data used below: effect index, TimeLength, eTarget
            // and the follow-up Result.
            TIndirect indexCalculater = flyweight.calculate.Indirect;
            // A missing effect only skips the projectiles; follow-up results are still registered.
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(indexCalculater.Effect);
            Agent attacker = result.attacker.Pair as Agent;
            // Projectile source for every bullet here: the attacker's logic agent with no hit
            // offset.
            Target.AgentInfo attackAgent = new Target.AgentInfo(result.attacker, null);
            // TimeLength is both the projectile travel time and the delay before the follow-up; a
            // contact at tick 1000 with TimeLength 300 registers at 1300.
            uint interval = (uint)indexCalculater.TimeLength;
            if (0 == result.ContactList.Count)
            {
                // The selector of the command's select data supplies how far forward the empty
                // shot reaches, and that width is stored on the target.
                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.ISelecter go = flyweight.select.origin.Type as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.ISelecter;
                int frontMaxWidth = go.GetTargetFrontMaxWidth(result, flyweight.select);
                Target target = new Target();
                target.FrontMaxWidth = frontMaxWidth;
                target.Vertical = new Target.TVertical(result.target.Vertical.use, result.target.Vertical.up);
                if (null != effect)
                {
                    // 투사체 출력
                    EffectNew.BulletLoad(tick, effect, attacker, attacker.ActionNew.LookDirection, attackAgent, attackAgent, frontMaxWidth, interval, UnityEngine.Vector2.zero, 0, target.Vertical.use, target.Vertical.up);
                }
                // This target carries only width and vertical data; no agents or positions are
                // added in this branch.
                SkillPreProcess.RegistResult(tick + interval, indexCalculater.Result, target);
            }
            else
            {
                foreach (PreProcessingResult.Contact contact in result.ContactList)
                {
                    Agent defender = contact.agent.Pair as Agent;

                    // A fresh target per contact keeps each follow-up independent, except in the
                    // Target mode below.
                    Target target;
                    target = new Target();
                    target.AttackerPosition = result.target.AttackerPosition;
                    target.AttackerDirection = result.target.AttackerDirection;
                    // Vertical data is copied only when it is in use; otherwise the new target
                    // keeps its own default.
                    if (result.target.Vertical.use)
                    {
                        target.Vertical = new Target.TVertical(result.target.Vertical.use, result.target.Vertical.up);
                    }

                    // Actor targets the contact agent with its hit offset, so the bullet loop
                    // below draws toward it.
                    if (TIndirect.ETarget.Actor == indexCalculater.eTarget)
                    {
                        target.AgentList.Add(new Target.AgentInfo(contact.agent, contact.hitOffset));
                    }
                    else if (TIndirect.ETarget.Position == indexCalculater.eTarget)
                    {
                        // Position uses the defender's transform truncated to int, so (12.7, -3.4)
                        // becomes (12, -3).
                        Target.Position position = new Target.Position();
                        position.X = (int)defender.transform.position.x;
                        position.Y = (int)defender.transform.position.y;
                        target.PositionList.Add(position);
                    }
                    else if (TIndirect.ETarget.ActorGroundPosition == indexCalculater.eTarget)
                    {
                        // ActorGroundPosition uses the defender walker's cell coordinates instead
                        // of the world position.
                        Target.Position position = new Target.Position();
                        position.X = defender.ActionNew.Walker.Cell.X;
                        position.Y = defender.ActionNew.Walker.Cell.Y;
                        target.PositionList.Add(position);
                    }
                    else if (TIndirect.ETarget.Target == indexCalculater.eTarget)
                    {
                        // Target reuses the original result.target object itself, so every contact
                        // registers the same instance; any other eTarget value leaves the fresh
                        // target without agents or positions.
                        target = result.target;
                    }

                    UnityEngine.Vector2 offset = UnityEngine.Vector2.zero;
                    // Without a hit offset, bullets aim at the agent with a zero offset.
                    if (null != contact.hitOffset)
                    {
                        offset.x = contact.hitOffset.RelativeX;
                        offset.y = contact.hitOffset.RelativeY;
                    }

                    // One bullet per agent in the chosen target, each drawn from the attacker
                    // starting at the contact tick.
                    foreach (Target.AgentInfo x in target.AgentList)
                    {
                        if (null != effect)
                        {
                            // 투사체 출력
                            EffectNew.BulletLoad(contact.tick, effect, attacker, attacker.ActionNew.LookDirection, attackAgent, x, 0, interval, offset, 0, result.target.Vertical.use, result.target.Vertical.up);
                        }
                    }
                    // Every contact is added to the hit agent list before its follow-up is
                    // registered.
                    result.HitAgentList.Add(new PreProcessingResult.AgentInfo(contact.agent, contact.hitOffset));
                    SkillPreProcess.RegistResult(contact.tick + interval, indexCalculater.Result, target);
                }
            }
        }
    }
}
