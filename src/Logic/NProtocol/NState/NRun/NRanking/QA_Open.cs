/*
 * Reads the ranking-open Ack and, only on failure, passes its error to the ranking error event; a
 * successful ack needs no further work here.
 */
using System;
using Packet = Logic.NProtocol;

namespace Logic.NProtocol.NState.NRun.NRanking
{
	internal class QA_Open : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Ranking.QA_Open; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(var ack = new Packet.Code.Ack(reader)) {
				if(false == ack.Success) {
					Logic.NEvent.Static.GameRanking.OnError( ack.Error );
					return;
				}
			}
		}
	}
}
