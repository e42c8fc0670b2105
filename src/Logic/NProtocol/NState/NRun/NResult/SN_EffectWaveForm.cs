/*
 * Reads a wave-form effect notice in wire order: hit id, source, distance, wave, direction, item
 * and item carry, then a Target that deserializes the rest of the packet.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_EffectWaveForm : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_EffectWaveForm; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			System.UInt64 hit;
			Swift.Infra.Trace.Assert( reader.Read(out hit) );
			
			UInt32 source;
			Swift.Infra.Trace.Assert( reader.Read(out source) );
			
			Int32 distance;
			Swift.Infra.Trace.Assert( reader.Read(out distance) );
			
			UInt32 wave;
			Swift.Infra.Trace.Assert( reader.Read(out wave) );
			
			Boolean direction;
			Swift.Infra.Trace.Assert( reader.Read(out direction) );
			
			UInt32 item;
			Swift.Infra.Trace.Assert( reader.Read(out item) );
			
			UInt32 itemCarry;
			Swift.Infra.Trace.Assert( reader.Read(out itemCarry) );

			// Target.Deserialize consumes the trailing agent data, so it must come after every
			// fixed field.
			Player.NResult.Target from = new Player.NResult.Target();
			from.Deserialize( reader );
		}
	}
}
