/*
 * Selects targets around the attacker's own position. It prefers the select settings of a charge
 * command held by the field's skill pre-processor whenever one exists. Both members swap in that
 * command's select data first, so the width query and the selection see the same settings. Execute
 * may add the attacker itself as a contact, then lets Area.SelectMaxCount pick further targets
 * into the same result from the attacker's walker position and facing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Swift.Infra.NFlyweight;

using Logic.NFeature;
using Logic.NFeature.NResult;
using Logic.NTable.NFlyweight.NBattle.NResult;

using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;

using NGameProcess;
using NGameProcess.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter
{
    public class ChargedSelfArea : ISelecter, IStrategy
    {
        #region Methods

        public ChargedSelfArea()
        {
        }

        #endregion

        #region Properties

        public string Type
        {
            get
            {
                return "ChargedSelfArea";
            }
        }

        #endregion

        #region ISelecter

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight
        )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // A pending charge command overrides the select data passed in; with none, the
            // caller's flyweight is used unchanged.
            if (field.SkillPreProcessor.ChargeCommand != null)
            {
                flyweight = field.SkillPreProcessor.ChargeCommand.select;
            }

            // The area strategy behind origin.Area computes the width; the result argument is not
            // read here.
            var sub = flyweight.origin.Area as NSkillPreProcess.NHit.NSelecter.NArea.IArea;

            return sub.GetTargetFromMaxWidth(flyweight);
        }

        public void Execute(
            ulong tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight
        )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.SkillPreProcessor.ChargeCommand != null)
            {
                flyweight = field.SkillPreProcessor.ChargeCommand.select;
            }

            IAgent attacker = result.attacker;

            var Relative = flyweight.origin.Relative as NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

            // contact_List refers to the same list as result.ContactList, so adding to it fills
            // the result.
            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact> contact_List = result.ContactList;

            //  自分が対象にできるなら
            if (Relative.CanSelect(tick, attacker, attacker))
            {
                // The attacker goes in ahead of any area targets, and only if the relative rule
                // lets it select itself. hitOffset stays null because no hit position exists.
                NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                contact.tick = tick;
                contact.agent = attacker;
                contact.hitOffset = null;

                contact_List.Add(contact);
            }

            NGameObject.NObject.NField.Agent agent = attacker.Pair as NGameObject.NObject.NField.Agent;

            // The position comes from the walker's absolute x and y with z set to 0, not from the
            // transform.
            Vector3 position = new Vector3(agent.ActionNew.Walker.Absolute.x, agent.ActionNew.Walker.Absolute.y, 0);

            NSkillPreProcess.NHit.NSelecter.NArea.Area.SelectMaxCount(tick, attacker, position, agent.ActionNew.LookDirection, flyweight, result);
        }

        #endregion
    }
}
