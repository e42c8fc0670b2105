/*
 * Handles a quest reward notice. It reads a quest id and a passive index, looks up the static task
 * table entry for that quest, and picks the passive entry at that index. The reward event then
 * receives this table entry, not the user's live quest state.
 */
using System;
using Info = Logic.NTable.NFlyweight.NQuest.Task.Static;

namespace Logic.NProtocol.NState.NRun.NQuest
{
	internal class SN_Reward : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Quest.SN_Reward; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt16 id;
			Byte passiveIndex;
			
			readable = reader.Read(out id);
			readable = reader.Read(out passiveIndex);
			Swift.Infra.Trace.Assert(assert == readable);
			
			///////////////////////////////////////////////////////////////////////////
			
			var taskContainer = Info.Instance.BinaryParentContainer.SearchIndex(id);
			// SearchIndex works on the static table, so the id must name a known quest table
			// entry.
			Swift.Infra.Trace.Assert(null != taskContainer);
			
			Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight passive = null;
			// If the index is absent, passive stays null and the next assert reports it.
			taskContainer.TaskTree.TryGetValue(passiveIndex, out passive);
			Swift.Infra.Trace.Assert(null != passive);
			
			///////////////////////////////////////////////////////////////////////////
			
			Logic.NEvent.Static.GameQuest.OnReward(passive);
		}
	}
}
