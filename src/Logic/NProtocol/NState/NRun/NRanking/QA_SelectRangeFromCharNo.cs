/*
 * Reads the Ack for a ranking range request by character number and, only on failure, passes its
 * error to the ranking error event.
 */
using System;
using Packet = Logic.NProtocol;

namespace Logic.NProtocol.NState.NRun.NRanking
{
	internal class QA_SelectRangeFromCharNo : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Ranking.QA_SelectRangeFromCharNo; } }
		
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
