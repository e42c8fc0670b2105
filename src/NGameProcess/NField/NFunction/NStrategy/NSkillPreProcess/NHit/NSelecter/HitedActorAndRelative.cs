/*
 * Turns agents already recorded as hit into contacts, keeping only those the select data's
 * relative rule accepts for this attacker. Each kept contact carries the current tick and the
 * hit's recorded offset.
 */
using System;

using UnityEngine;

using Swift.Infra.NFlyweight;

using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;

using NGameProcess;
using NGameProcess.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter;

using Logic.NFeature;
using Logic.NTable.NFlyweight.NBattle.NResult;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter
{
    public class HitedActorAndRelative : ISelecter, IStrategy
    {
        #region Methods

        public HitedActorAndRelative()
        {
        }

        #endregion

        #region Properties

        public string Type
        {
            get
            {
                return "HitedActorAndRelative";
            }
        }

        #endregion

        #region ISelecter

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight
        )
        {
            // Returns 0 because targets come from recorded hits rather than an area.
            return 0;
        }

        public void Execute(
            ulong tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight
        )
        {
            IAgent attacker = result.attacker;
            // The relative rule comes from origin.Relative and is asked once per remaining hit
            // agent, with the attacker as the selecting side.
            var Relative = flyweight.origin.Relative as NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

            foreach (var info in result.HitAgentList)
            {
                // Agents with no paired field object are dropped before the relative check runs.
                if (info.agent.Pair == null) continue;

                if (Relative.CanSelect(tick, attacker, info.agent))
                {
                    var contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                    contact.tick = tick;
                    contact.agent = info.agent;
                    contact.hitOffset = info.hitOffset;

                    result.ContactList.Add(contact);
                }

            }
        }

        #endregion

    }
}
