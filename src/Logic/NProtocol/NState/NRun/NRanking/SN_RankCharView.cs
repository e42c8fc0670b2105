/*
 * Receives the character-view part of a ranked user's profile. After a successful Ack it reads the
 * user handle and a pk value, then builds a View from the rest of the packet. The View is stored
 * in the shared UserView tree, keyed by handle. Once OnMergeProgress returns true for the entry,
 * the complete event fires with it and pk, and the entry leaves the tree.
 */
using System;
using Packet = Logic.NProtocol;
using Player = Logic.NFeature;
using UserView = Logic.NConfig;

namespace Logic.NProtocol.NState.NRun.NRanking
{
	internal class SN_RankCharView : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Ranking.SN_RankCharView; } }
		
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
			
			readable = reader.Read(out pk);
			Swift.Infra.Trace.Assert(assert == readable);
			
			Player.View view = new Player.View(userHandle, 0, reader);
			
			UserView.UserView.Info info = null;
			// The entry is created if this is the first part received for the handle, so this part
			// and the suit part may arrive in either order.
			if(false == UserView.Static.UserView.Tree.TryGetValue(userHandle, out info)) {
				info = new UserView.UserView.Info();
				UserView.Static.UserView.Tree.Add(userHandle, info);
			}
			info.view = view;
			
			if(true == UserView.UserView.OnMergeProgress( info, UserView.UserView.EProgress.CharView )) {
				Logic.NEvent.Static.GameRanking.OnCompleteTopUserSearchView( info, pk );
				// After removal, a later view for the same handle starts from a new Info.
				UserView.Static.UserView.Tree.Remove(userHandle);
			}
		}
	}
}
