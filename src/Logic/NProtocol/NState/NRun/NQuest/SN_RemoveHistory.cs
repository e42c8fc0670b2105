/*
 * Handles the server notice that a quest history entry was removed: it reads a 16-bit quest id,
 * deletes it from the user's history tree, then raises the history-remove event with that id.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NQuest
{
	internal class SN_RemoveHistory : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Quest.SN_RemoveHistory; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt16 id;
			
			readable = reader.Read(out id);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			Boolean removable = Logic.Static.Entity.User.Property.Quest.HistoryTree.Remove(id);
			// Removal is expected to succeed, so a false result means the history tree did not
			// hold this id.
			Swift.Infra.Trace.Assert(assert == removable);
			
			///////////////////////////////////////////////////////////////////////////
			
			Logic.NEvent.Static.GameQuest.OnRemoveHistory(id);
		}
	}
}
