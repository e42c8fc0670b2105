/*
 * Calculator that keeps a jumping attacker in the air after a hit. Execute does nothing unless the
 * hit had at least one contact, the attacker is mid-jump and the attacker's battler option named
 * by the table's condition is set; then it resets the attacker's flight in the physics matrix and,
 * if that returns a terrain, puts the attacker into a fall followed by a normal stand.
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
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// 체공 정지
    /// </summary>
    public class HitStayAir : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public HitStayAir() { }

        public string Type { get { return "HitStayAir"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            Logic.NTable.NFlyweight.NBattle.NResult.BinaryCalculate.THitStayAir data = flyweight.calculate.HitStayAir;
            // Contacts are only counted, not filtered; any single contact is enough.
            if( 0 == result.ContactList.Count)
            {
                return;
            }
            
            Agent attacker = result.attacker.Pair as Agent;
            if (false == attacker.ActionNew.Stock.Jump.IsJumping)
            {
                return;
            }
            
            // data.Optional.eCondition names the boolean option read from the attacker's own
            // battler.
            if (false == attacker.LogicAgent.Property.Battler.Option.GetBoolean(data.Optional.eCondition))
            {
                return;
            }
            
            NPhysics.NMatrix.Terrain fail = NPhysics.NMatrix.Static.Command.ResetFly(attacker.ActionNew.Walker,
                attacker.ActionNew.Walker.Absolute.x,
                attacker.ActionNew.Walker.Absolute.y);
            // A null terrain from ResetFly leaves the attacker's jump untouched.
            if (null == fail)
            {
                return;
            }

            // The fall starts from the walker's current relative jumpY and takes the table's
            // StayTimeLength as its last argument; SetStand runs after it with the attacker's
            // current look direction.
            Action.SetFall(attacker, 666, (int)attacker.ActionNew.Walker.Relative.jumpY, 
                0, false, 0, false, 0, 666, true, (uint)data.StayTimeLength);

            Action.SetStand(attacker, attacker.ActionNew.LookDirection, (ushort)Logic.NConfig.Static.StandAction.Normal);
        }
    }
}
