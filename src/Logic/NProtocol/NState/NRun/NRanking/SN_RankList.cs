/*
 * Handles one row of the ranking list. After a successful Ack it reads the row's fields in wire
 * order, asserting each read: user handle, pk, rank, job, level, name, passive skill level,
 * ancestral item level and party name. It then appends a Ranking.Data built from them to the
 * ranking's DummyList. The read order must match the packet exactly, because each Read advances
 * the same reader.
 */
using System;
using Packet = Logic.NProtocol;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NRanking
{
	internal class SN_RankList : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Ranking.SN_RankList; } }
		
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
			UInt16 rank;
			UInt16 job;
			UInt16 level;
			String name;
			Int32 passiveSkillLevel;
			Int32 ancestralItemLevel;
			String partyName;
			
			readable = reader.Read(out userHandle);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out pk);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out rank);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out job);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out level);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out name);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out passiveSkillLevel);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out ancestralItemLevel);
			Swift.Infra.Trace.Assert(assert == readable);
			
			readable = reader.Read(out partyName);
			Swift.Infra.Trace.Assert(assert == readable);
			
			
			Player.NProperty.Ranking ranking = Player.NProperty.Ranking.GetRanking();
			Player.NProperty.Ranking.RankingState rankingState = ranking.GetRankingState();
			// Data takes pk, name, the two levels, party name and handle in that order, which is
			// not the order in which they were read.
			Player.NProperty.Ranking.Data data = new Player.NProperty.Ranking.Data(pk, name, passiveSkillLevel, ancestralItemLevel, partyName, userHandle);
			// Each packet appends exactly one row, and this handler never clears the list.
			ranking.DummyList.Add(data);
		}
	}
}
