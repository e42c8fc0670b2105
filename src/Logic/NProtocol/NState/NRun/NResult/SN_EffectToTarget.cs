/*
 * Reads an effect travelling from one Target to another and routes it to one of two events. It is
 * reported as magic debris when both targets hold agents and the first source agent has a
 * MagicDebris property. In that case only the first agents of each list are sent to the
 * debris-move event. Otherwise the full effect with all fields goes to the to-target event. Both
 * Targets are disposed after the event returns.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_EffectToTarget : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_EffectToTarget; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			System.UInt64 hit;
			Swift.Infra.Trace.Assert( reader.Read(out hit) );
			
			UInt32 item;
			Swift.Infra.Trace.Assert( reader.Read(out item) );
			
			Int32 distance;
			Swift.Infra.Trace.Assert( reader.Read(out distance) );
			
			UInt32 source;
			Swift.Infra.Trace.Assert( reader.Read(out source) );
			
			UInt32 wave;
			Swift.Infra.Trace.Assert( reader.Read(out wave) );

			Boolean disorder;
			Swift.Infra.Trace.Assert( reader.Read(out disorder) );

			Player.NResult.Target from = new Player.NResult.Target();
			from.Deserialize( reader );
			
			Player.NResult.Target to = new Player.NResult.Target();
			to.Deserialize( reader );
			
			Boolean isMagicDebris = IsMagicDebris(from, to);
			
			if(true == isMagicDebris) {
				Player.NResult.Target.AgentInfo shot = from.AgentList[0];
				Player.NResult.Target.AgentInfo raket = to.AgentList[0];
				Logic.NEvent.Static.GameResult.OnMagicDebrisMove(hit, item, shot.agent, raket.agent);
			}
			else
				Logic.NEvent.Static.GameResult.OnEffectToTarget(hit, item, distance, source, wave, 
															from, to, disorder);
			
			// Disposal comes after the event, so listeners must copy anything they need from the
			// Targets before they return.
			from.Dispose();
			to.Dispose();
		}

		/// <summary>
		/// Counts are checked before indexing [0], so an empty list on either side gives false
		/// rather than an out-of-range error; only the first from-agent's MagicDebris is examined.
		/// </summary>
		private Boolean IsMagicDebris(Player.NResult.Target fromTarget, Player.NResult.Target toTarget)
		{
			if(0 < fromTarget.AgentList.Count && 0 < toTarget.AgentList.Count) {
				if(null != fromTarget.AgentList[0].agent.Property.MagicDebris) {
					return true;
				}
			}
			
			return false;
		}
	}
}
