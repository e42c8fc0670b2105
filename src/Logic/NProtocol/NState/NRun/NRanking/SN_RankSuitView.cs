/*
 * Receives the suit-view part of a ranked user's profile. It reads the handle, finds or creates
 * the shared UserView entry for it, then reads pk and lets the entry's suitView deserialize the
 * rest. When OnMergeProgress reports the entry complete, the search-complete event fires and the
 * entry is dropped.
 */
using System;
using Packet = Logic.NProtocol;
using Player = Logic.NFeature;
using UserView = Logic.NConfig;

namespace Logic.NProtocol.NState.NRun.NRanking
{
	internal class SN_RankSuitView : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Ranking.SN_RankSuitView; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			
			using(var ack = new Packet.Code.Ack(reader)) {
				if(true != ack.Success) {
					return;
				}
			}
			
			UInt64 userHandle;
			Int64 pk;
			
			readable = reader.Read(out userHandle);
			Swift.Infra.Trace.Assert(assert == readable);
			
			
			// The lookup does not touch the reader, so only the Read order must match the packet:
			// handle, pk, then the serialized suit view.
			UserView.UserView.Info info = null;
			if(false == UserView.Static.UserView.Tree.TryGetValue(userHandle, out info)) {
				info = new UserView.UserView.Info();
				UserView.Static.UserView.Tree.Add(userHandle, info);
			}
			
			readable = reader.Read(out pk);
			Swift.Infra.Trace.Assert(assert == readable);
			
			// Deserialize fills the suitView that Info already owns and consumes the rest of the
			// packet.
			info.suitView.Deserialize(reader);
			
			if(true == UserView.UserView.OnMergeProgress( info, UserView.UserView.EProgress.SuitView )) {
				Logic.NEvent.Static.GameRanking.OnCompleteTopUserSearchView( info, pk );
				UserView.Static.UserView.Tree.Remove(userHandle);
			}
		}
	}
}
