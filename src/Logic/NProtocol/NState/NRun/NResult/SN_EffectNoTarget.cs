/*
 * Reads an effect that has no target agent and forwards it to the no-target event. The fields are,
 * in order: hit id, stuff storage index, source, wave, a Target that deserializes itself, and a
 * disorder flag. The reads must keep this order, because the Target sits between wave and
 * disorder.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_EffectNoTarget : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_EffectNoTarget; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			System.UInt64 hit;
			Swift.Infra.Trace.Assert( reader.Read(out hit) );
			
			Int32 stuffStorageIndex;
			Swift.Infra.Trace.Assert( reader.Read(out stuffStorageIndex) );
			
			UInt32 source;
			Swift.Infra.Trace.Assert( reader.Read(out source) );
			
			UInt32 wave;
			Swift.Infra.Trace.Assert( reader.Read(out wave) );
			
			Player.NResult.Target to = new Player.NResult.Target();
			to.Deserialize( reader );
			
			Boolean disorder;
			Swift.Infra.Trace.Assert( reader.Read(out disorder) );

			Logic.NEvent.Static.GameResult.OnEffectNoTarget(hit, stuffStorageIndex, source, to, wave, disorder);
		}
	}
}
