/*
 * Applies a server progress update to one objective of an active quest. It reads the quest id, the
 * passive index and the new count, then finds the user's live task and that task's passive. It
 * writes the count and raises the update event with both objects.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NQuest
{
	internal class SN_Update : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Quest.SN_Update; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt16 id;
			Byte passiveIndex;
			Int32 passiveCount;
			
			readable = reader.Read(out id);
			readable = reader.Read(out passiveIndex);
			readable = reader.Read(out passiveCount);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			NFeature.NProperty.Quest.Task task = null;
			Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(id, out task);
			Swift.Infra.Trace.Assert(null != task);
			
			NFeature.NProperty.Quest.Passive passive = null;
			task.PassiveTree.TryGetValue(passiveIndex, out passive);
			Swift.Infra.Trace.Assert(null != passive);
			// The received count replaces the stored one rather than adding to it: a passive
			// holding 2 that receives 3 ends at 3.
			passive.Count = passiveCount;
			
			///////////////////////////////////////////////////////////////////////////
			
			Logic.NEvent.Static.GameQuest.OnUpdate(task, passive);
		}
	}
}
