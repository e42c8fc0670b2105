/*
 * Removes a buff from the agent named by the server and raises the leave event when the buff was
 * actually held. For the local user, the battler stats are recalculated and the event also
 * receives the Temptation option flag. An unknown agent handle raises a warning.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_BuffLeave : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_BuffLeave; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt32 target;
			UInt32 buff;
			
			readable = reader.Read(out target);
			readable = reader.Read(out buff);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			if(target == Logic.Static.Entity.User.Handle) {
				// The Temptation flag is read before the buff is removed and stats are
				// recalculated, so the event receives the value from while the buff still applied.
				var add = Logic.Static.Entity.User.Property.Battler.Option;
				Boolean temptation = add.GetBoolean( Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Temptation );
				
				var result = Logic.Static.Entity.User.Property.BuffManager.Remove(buff);
				// Battler.OnChanged runs even when Remove finds nothing, unlike the enter path,
				// which refreshes only after a successful insert.
				Logic.Static.Entity.User.Property.Battler.OnChanged();
                
				if(null != result) {
					Logic.NEvent.Static.GameResult.OnBuffLeave(result, temptation);
				}
			}
			else {
				Player.IAgent search = Player.NAgent.Static.Container.Search(target);
				if(null != search) {
					// A null result means the agent did not hold this buff, so no event is raised.
					var result = search.Property.BuffManager.Remove(buff);
					if(null != result) {
						Logic.NEvent.Static.GameResult.OnBuffLeave(search, result);
					}
				}
				else {
					Logic.NEvent.Static.Base.OnWarning("Result.SN_BuffLeave not exist agent " + target);
				}
			}
		}
	}
}
