/*
 * Holds the account's tickets as a map from ticket type to a record of that type and its count.
 * Deserialize fills the map from a server stream and Close empties it. The Type enum lists the
 * known ticket kinds by number.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;

//--------------------------------------------

namespace Logic.NFeature.NProperty
{     
	//--------------------------------------------
	public class Ticket
	{
		public class TicketData
		{	
			public Int32 type; // 티켓종류
			public Int32 count; // 종류당 개수		
		}


		/// <summary>
		/// Keyed by the same type value stored in each TicketData, so a lookup by type returns the
		/// record carrying that type.
		/// </summary>
		public Dictionary<Int32, TicketData> TicketTree = new Dictionary<Int32, TicketData>();
						
		//--------------------------------------------

		public Ticket()
		{			
		}
		
		public void Close()
		{
			TicketTree.Clear();
		}
								
		public void Deserialize(AReader reader)
		{
			Boolean result = true;
			
			// The entry count is a single byte, so at most 255 tickets arrive in one stream.
			byte ticketCount;
			result = reader.Read(out ticketCount);
			Trace.Assert(true == result);

			for(byte i = 0 ; i < ticketCount ; ++i)
			{				
				TicketData data = new TicketData();
				result = reader.Read(out data.type); Trace.Assert(true == result);
				result = reader.Read(out data.count); Trace.Assert(true == result);

				// Dictionary.Add throws on a type already present, and nothing here clears the map
				// first, so Close must run before deserializing a second time.
				TicketTree.Add(data.type,data);
			}
		}
		
		public enum Type
		{
			EliteDungeon = 1,
			FriendFollow = 2,
			NetPyramid = 3,
			DailyDungeon = 4, // 자가격리 던전
			MulungDojo = 5,// 무릉도장
            QuestDungeon = 6, // 퀘스트 던전
		}
	}
}
