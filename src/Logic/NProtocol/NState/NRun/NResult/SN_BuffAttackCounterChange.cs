/*
 * Forwards a buff's attack-counter change to the result event, but only for buffs the local user
 * holds. Notices for other agents, or for a buff handle missing from the user's BuffManager, are
 * read and then dropped.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_BuffAttackCounterChange : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_BuffAttackCounterChange; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt32 agent;
			UInt32 buff;
			UInt32 attackCounter;
			
			readable = reader.Read(out agent);
			readable = reader.Read(out buff);
			readable = reader.Read(out attackCounter);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			if(agent == Logic.Static.Entity.User.Handle) {
				Player.NResult.Buff value = null;
				Logic.Static.Entity.User.Property.BuffManager.Tree.TryGetValue(buff, out value);
				if(null != value) {
					// The UInt32 counter is cast to int; in the default unchecked context,
					// 4294967295 becomes -1.
					Logic.NEvent.Static.GameResult.OnBuffAttackCounterChanged( value, (int)attackCounter );
				}
			}
		}
	}
}
