/*
 * Reads the agent handle and casting time of a casting-start notice, then resolves the agent. A
 * handle that is neither the local user nor in the agent container raises a warning.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_CastingStart : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_CastingStart; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt32 agent;
			Int32 castingTime;
			
			readable = reader.Read(out agent);
			readable = reader.Read(out castingTime);
			// Both fields are read before branching, so the packet is consumed whichever branch
			// runs.
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			if(agent == Logic.Static.Entity.User.Handle) {
			}
			else {
				Player.IAgent data = Player.NAgent.Static.Container.Search(agent);
				if(null != data) {
				}
				else {
					Logic.NEvent.Static.Base.OnWarning("Result.SN_CastingStart not exist agent " + agent);
				}
			}
		}
	}
}
