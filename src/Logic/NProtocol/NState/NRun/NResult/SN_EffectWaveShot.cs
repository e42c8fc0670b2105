/*
 * Reads a wave shot notice: owner handle, hit id, source, distance, wave and item storage index.
 * Then come the shot's rectangle, as a width plus up and down heights, and three flags for
 * direction, vertical and upstar. The owner resolves to the local user or to an agent in the
 * container, and an unknown owner drops the shot. Otherwise the resolved agent and every field
 * except the owner handle go to the wave-shot event.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_EffectWaveShot : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_EffectWaveShot; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			UInt32 property;
			Swift.Infra.Trace.Assert( reader.Read(out property) );
			
			System.UInt64 hit;
			Swift.Infra.Trace.Assert( reader.Read(out hit) );
			
			UInt32 source;
			Swift.Infra.Trace.Assert( reader.Read(out source) );
			
			Int32 distance;
			Swift.Infra.Trace.Assert( reader.Read(out distance) );
			
			UInt32 wave;
			Swift.Infra.Trace.Assert( reader.Read(out wave) );
			
			Int32 itemStorageIndex;
			Swift.Infra.Trace.Assert( reader.Read(out itemStorageIndex) );
			
			Int32 rectWidth;
			Swift.Infra.Trace.Assert( reader.Read(out rectWidth) );
			
			Int32 rectUpHeight;
			Swift.Infra.Trace.Assert( reader.Read(out rectUpHeight) );
			
			Int32 rectDownHeight;
			Swift.Infra.Trace.Assert( reader.Read(out rectDownHeight) );
			
			Boolean direction;
			Swift.Infra.Trace.Assert( reader.Read(out direction) );
			
			Boolean vertical;
			Swift.Infra.Trace.Assert( reader.Read(out vertical) );
			
			Boolean upstar;
			Swift.Infra.Trace.Assert( reader.Read(out upstar) );

			Player.IAgent agent = null;
			if(Logic.Static.Entity.User.Handle == property) agent = Logic.Static.Entity.User;
			else agent = Logic.NFeature.NAgent.Static.Container.Search(property);
			if(null == agent) return;

			// The event's argument order differs from the read order: distance comes before
			// source.
			Logic.NEvent.Static.GameResult.OnEffectWaveShot(agent, hit, distance, source, wave, itemStorageIndex, rectWidth, rectUpHeight, rectDownHeight, direction, vertical, upstar);
		}
	}
}
