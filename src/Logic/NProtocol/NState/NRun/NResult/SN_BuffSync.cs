/*
 * Reconciles the local user's buffs with a full list sent by the server. It reads the count and
 * each Buff into syncTree, removes every held buff whose handle is absent from that list, and
 * inserts every listed buff not yet held. A leave or enter event is raised for each change, and
 * stats are recalculated once at the end if anything changed. syncTree and removeList are fields
 * reused across calls and cleared after each use.
 */
using System;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_BuffSync : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_BuffSync; } }
		
		/// <summary>
		/// Holds the buffs in the current packet, keyed by handle; Dictionary.Add throws
		/// ArgumentException if one packet repeats a handle.
		/// </summary>
		private Dictionary<UInt32,Logic.NFeature.NResult.Buff> syncTree = new Dictionary<UInt32, Logic.NFeature.NResult.Buff>();
		/// <summary>
		/// Buffs to remove are collected first, because removing from BuffManager.Tree while
		/// enumerating it would invalidate the enumerator.
		/// </summary>
		private List<Logic.NFeature.NResult.Buff> removeList = new List<Logic.NFeature.NResult.Buff>();
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Boolean assert = true;
			Boolean readable;
			UInt16 buffCount;
			
			readable = reader.Read(out buffCount);
			Swift.Infra.Trace.Assert(assert == readable);
			
			Boolean refreshed = false;
			
			// 서버에서 받아온 정보를 동기화-트리에 넣는다.
			for( Int32 loopEx = 0; loopEx < buffCount; ++loopEx) {
				Logic.NFeature.NResult.Buff info = new Logic.NFeature.NResult.Buff();
				info.Deserialize( reader );
				
				syncTree.Add( info.Handle, info );
			}
			
			// 지워질 버프를 계산한다.
			foreach(var pair in Logic.Static.Entity.User.Property.BuffManager.Tree) {
				Logic.NFeature.NResult.Buff buff = pair.Value;
				if(false == syncTree.ContainsKey( buff.Handle )) {
					removeList.Add( buff );
				}
			}
			
			// 지워질 버프를 지운다.
			foreach(var info in removeList) {
				var result = Logic.Static.Entity.User.Property.BuffManager.Remove(info.Handle);
				if(null != result) {
					// Only a removal that returned a buff counts as a change worth a stat refresh.
					refreshed = true;
					
					var add = Logic.Static.Entity.User.Property.Battler.Option;
					Boolean temptation = add.GetBoolean( Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Temptation );
					Logic.NEvent.Static.GameResult.OnBuffLeave(result, temptation);
				}
			}
			removeList.Clear();
			
			// 없는 버프를 넣는다.
			foreach(var pair in syncTree) {
				// A buff that is already held is left untouched, so its stored state is not
				// replaced by the packet's copy.
				if(true == Logic.Static.Entity.User.Property.BuffManager.Tree.ContainsKey( pair.Value.Handle )) {
					// 이미 있다...
				}
				else {
					Boolean insert = Logic.Static.Entity.User.Property.BuffManager.Insert( pair.Value );
					if(true == insert) {
						refreshed = true;
						Logic.NEvent.Static.GameResult.OnBuffEnter(pair.Value);
					}
				}
			}
			syncTree.Clear();
			
			// Example: held {1,2} and packet {2,3}: buff 1 leaves, buff 3 enters, buff 2 is kept,
			// and OnChanged runs once.
			if(true == refreshed)
				Logic.Static.Entity.User.Property.Battler.OnChanged();
		}
	}
}
