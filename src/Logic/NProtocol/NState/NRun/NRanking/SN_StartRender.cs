/*
 * After a successful Ack, reads a total count and a chunk count and passes them to the ranking
 * list event, then signals that the ranking is complete.
 */
using System;
using Packet = Logic.NProtocol;

namespace Logic.NProtocol.NState.NRun.NRanking
{
	internal class SN_StartRender : IPacket
	{
		public UInt32 Code{ get{ return 268637458u; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(var ack = new Packet.Code.Ack(reader)) {
				if(true != ack.Success) {
					return;
				}
			}
			
			UInt16 allCount;
			UInt16 chunkCount;
			
			reader.Read(out allCount);
			reader.Read(out chunkCount);
			
			// OnSetRankingList runs before OnComplete, so listeners have the counts by the time
			// completion fires.
			Logic.NEvent.Static.GameRanking.OnSetRankingList(allCount, chunkCount);
			Logic.NEvent.Static.GameRanking.OnComplete();
		}
	}
}
