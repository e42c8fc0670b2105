/*
 * Applies a server attack-damage result to the side that was hit. It reads twelve fields, then
 * chooses one of three cases by comparing the attacker and target handles with the local user's
 * handle. The user may be the attacker, the target, or neither. In every case the target's
 * Health64 takes the sent hp, and an AttackDamage action carrying all the fields is queued on the
 * target's WaitQueue. When the user is hit while riding a chair-type vehicle, a ride-leave request
 * is also sent.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_AttackDamage : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_AttackDamage; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt32 from;
			UInt32 to;
			UInt64 hit;
			Byte result;
			Int64 hp;
			Int32 damage;
			UInt32 beAttackedItemHandle;
			Int32 beAttackedItemCarry;
			Byte attackType;
			Int32 addStiff;
			Boolean isDangerous;
			Int32 attackCounter;
			
			readable = reader.Read(out from);
			readable = reader.Read(out to);
			readable = reader.Read(out hit);
			readable = reader.Read(out result);
			readable = reader.Read(out hp);
			readable = reader.Read(out damage);
			readable = reader.Read(out beAttackedItemHandle);
			readable = reader.Read(out beAttackedItemCarry);
			readable = reader.Read(out attackType);
			readable = reader.Read(out addStiff);
			readable = reader.Read(out isDangerous);
			readable = reader.Read(out attackCounter);
			Swift.Infra.Trace.Assert(assert == readable);
			
			
			if(from == Logic.Static.Entity.User.Handle) {
				var target = NFeature.NAgent.Static.Container.Search(to);
				// An unknown target drops the packet, so neither the health nor the action is
				// applied.
				if(null == target) { return; }
				target.Property.Actor.Health64 = hp;
				target.Property.Action.WaitQueue.Enqueue( NFeature.NProperty.NAction.AttackDamage.Create(from, to, hit, result, hp, attackCounter, damage, beAttackedItemHandle, beAttackedItemCarry, attackType, addStiff, isDangerous) );
			}
			else if(to == Logic.Static.Entity.User.Handle) {
				// The user's health is set before the attacker lookup, so it updates even when the
				// attacker is unknown and the action is skipped.
				Logic.Static.Entity.User.Property.Actor.Health64 = hp;
				var attacker = NFeature.NAgent.Static.Container.Search(from);
				if(null == attacker) { return; }
				Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue( NFeature.NProperty.NAction.AttackDamage.Create(from, to, hit, result, hp, attackCounter, damage, beAttackedItemHandle, beAttackedItemCarry, attackType, addStiff, isDangerous) );
				NGameObject.NObject.NField.Agent pcAgent = NGameObject.NObject.Static.Instance.Field.PC;
				// The ride-leave request needs every condition to hold: the field PC exists with
				// its logic object and action, it is the agent that was hit, it is riding, and the
				// user's ride type is Chair.
				if(null != pcAgent && null != pcAgent.LogicObject && null != pcAgent.ActionNew && to == pcAgent.LogicAgent.Handle && true == pcAgent.ActionNew.IsRide && NFeature.NProperty.Suit.VehicleType.Chair == Logic.Static.Entity.User.Property.Suit.RideType)
					Logic.NPerform.NGame.NSkill.QA_RideLeave.Send();
			}
			else {
				var attacker = NFeature.NAgent.Static.Container.Search(from);
				var target = NFeature.NAgent.Static.Container.Search(to);
				
				// Health is updated for any known target, but the action is queued only when the
				// attacker is also known.
				if(null != target) {
					target.Property.Actor.Health64 = hp;
				}
				
				if(null != attacker && null != target) {
					target.Property.Action.WaitQueue.Enqueue( NFeature.NProperty.NAction.AttackDamage.Create(from, to, hit, result, hp, attackCounter, damage, beAttackedItemHandle, beAttackedItemCarry, attackType, addStiff, isDangerous) );
				}
			}
		}
	}
}
