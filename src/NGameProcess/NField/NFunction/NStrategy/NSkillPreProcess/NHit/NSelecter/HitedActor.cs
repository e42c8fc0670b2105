/*
 * Turns the agents already recorded as hit into contacts for the result, applying no area or
 * relation filter. Execute stamps each contact with the current tick and copies the hit's recorded
 * offset.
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
    public class HitedActor : ISelecter, IStrategy
    {
        #region Methods

        public HitedActor()
        {
        }

        #endregion

        #region Properties

        public string Type
        {
            get
            {
                return "HitedActor";
            }
        }

        #endregion

        #region ISelecter

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight
        )
        {
            // No front width is needed, since targets come from recorded hits rather than an area.
            return 0;
        }

        public void Execute(
            ulong tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight
        )
        {
            foreach (var info in result.HitAgentList)
            {
                // Hit entries whose agent has no paired field object are skipped; the others are
                // added to ContactList in the order of HitAgentList.
                if (info.agent.Pair == null) continue;

                var contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                contact.tick = tick;
                contact.agent = info.agent;
                contact.hitOffset = info.hitOffset;

                result.ContactList.Add(contact);
            }
        }

        #endregion
    }
}
