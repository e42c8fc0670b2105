/*
 * Handles the server notice that a quest task was removed: it reads a 16-bit quest id, deletes
 * that id from the user's task tree, then raises the quest-remove event with the same id.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NQuest
{
	internal class SN_Remove : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Quest.SN_Remove; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt16 id;
			
			readable = reader.Read(out id);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			Boolean removable = Logic.Static.Entity.User.Property.Quest.TaskTree.Remove(id);
			// A false result means the id was not in the user's task tree, and the assert reports
			// it.
			Swift.Infra.Trace.Assert(assert == removable);
			
			///////////////////////////////////////////////////////////////////////////
			
			Logic.NEvent.Static.GameQuest.OnRemove(id);
		}
	}
}
