/*
 * Reads a flash effect notice: owner handle, hit id, from and to points, a total, a time length
 * and an item, each asserted as it is read. The owner resolves to the local user when the handle
 * matches, otherwise to an agent in the container. An unknown owner drops the effect, and a known
 * one is passed with all fields to the flash event.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_EffectFlash : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_EffectFlash; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			UInt32 property;
			Swift.Infra.Trace.Assert( reader.Read(out property) );
			
			System.UInt64 hit;
			Swift.Infra.Trace.Assert( reader.Read(out hit) );
			
			Int32 fromX;
			Swift.Infra.Trace.Assert( reader.Read(out fromX) );
			Int32 fromY;
			Swift.Infra.Trace.Assert( reader.Read(out fromY) );
			
			Int32 toX;
			Swift.Infra.Trace.Assert( reader.Read(out toX) );
			Int32 toY;
			Swift.Infra.Trace.Assert( reader.Read(out toY) );
			
			Int32 total;
			Swift.Infra.Trace.Assert( reader.Read(out total) );
			
			Int32 timeLength;
			Swift.Infra.Trace.Assert( reader.Read(out timeLength) );
			
			UInt32 item;
			Swift.Infra.Trace.Assert( reader.Read(out item) );

			Player.IAgent agent = null;
			// The user is matched by handle first because the user is resolved separately from the
			// agent container lookup.
			if(Logic.Static.Entity.User.Handle == property) agent = Logic.Static.Entity.User;
			else agent = Logic.NFeature.NAgent.Static.Container.Search(property);
			if(null == agent) return;

			Logic.NEvent.Static.GameResult.OnEffectFlash(agent, hit, fromX, fromY, toX, toY, total, timeLength, item);
		}
	}
}
