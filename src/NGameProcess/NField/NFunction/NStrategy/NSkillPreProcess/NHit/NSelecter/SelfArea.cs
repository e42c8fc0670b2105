/*
 * Selecter strategy that may add the attacker itself as a contact, then selects targets in the
 * area around the position and facing the attacker had, as stored in the result's target. The
 * select flyweight carries the relation and area strategies, which are cast to IRelative and IArea
 * and used through those interfaces.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter
{
    /// <summary>
    /// Hits the attacker, if the relation accepts it, and the agents in the area around where the
    /// attacker stood when the skill began, facing the way it faced then.
    /// </summary>
    public class SelfArea : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "SelfArea";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            // The flyweight's Area is expected to be an IArea, and the front reach comes from it
            // alone.
            NArea.IArea area = flyweight.origin.Area as NArea.IArea;
            return area.GetTargetFromMaxWidth(flyweight);
        }

        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;
            NRelative.IRelative relative = flyweight.origin.Relative as NRelative.IRelative;

            // Passing the attacker as both agent and target lets the relation decide whether self
            // is hit; FriendNotMe, for example, refuses it.
            if (relative.CanSelect(tick, attacker, attacker))
            {
                NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                contact.tick = tick;
                contact.agent = attacker;
                contact.hitOffset = null;
                result.ContactList.Add(contact);
            }

            NArea.Area.SelectMaxCount(tick, attacker, result.target.AttackerPosition, result.target.AttackerDirection, flyweight, result);
        }
    }
}
