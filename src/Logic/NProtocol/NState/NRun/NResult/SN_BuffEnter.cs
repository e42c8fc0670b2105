/*
 * Adds a buff announced by the server to the agent it targets. The target handle is read first.
 * The Buff then deserializes itself from the rest of the packet before the target is resolved, so
 * the packet is fully consumed on every path. For the local user, a successful insert recalculates
 * battler stats through Battler.OnChanged before the enter event fires. Other agents only get the
 * event, and an unknown handle raises a warning.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_BuffEnter : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_BuffEnter; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt32 target;
			
			readable = reader.Read(out target);
			Swift.Infra.Trace.Assert(assert == readable);
			
			Player.NResult.Buff result = new Player.NResult.Buff();
			result.Deserialize(reader);
			
			if(target == Logic.Static.Entity.User.Handle) {
				Boolean insertResult = Logic.Static.Entity.User.Property.BuffManager.Insert(result);
				// A false insert skips both the stat refresh and the event.
				if(true == insertResult) {
					Logic.Static.Entity.User.Property.Battler.OnChanged();
					Logic.NEvent.Static.GameResult.OnBuffEnter(result);
					
					Swift.Infra.Trace.Assert(null != result.Pair);
				}
			}
			else {
				Player.IAgent search = Player.NAgent.Static.Container.Search(target);
				if(null != search) {
					Boolean insert = search.Property.BuffManager.Insert(result);
					if(true == insert) {
						Logic.NEvent.Static.GameResult.OnBuffEnter(search, result);
						
						Swift.Infra.Trace.Assert(null != result.Pair);
					}
				}
				else {
					Logic.NEvent.Static.Base.OnWarning("Result.SN_BuffEnter not exist agent " + target);
				}
			}
		}
	}
}
