/*
 * Holds a character's elite dungeon state: a table of played dungeons keyed by dungeon index, a
 * single pending invite, and a cash revive counter tied to the current elite flyweight.
 * CaptureInvite and ReleaseInvite act as a one-slot latch: a capture fails while an invite is
 * held, and a release fails when none is held. Deserialize adds dungeon records to the table
 * without clearing it first; Close empties it.
 */
using System.Collections.Generic;

using Swift.Infra;
using Swift.Infra.IO;
using Flyweight = Logic.NTable.NFlyweight.NWorld.Elite.Flyweight;

namespace Logic.NFeature.NProperty
{
	public class Elite
	{
		Flyweight eliteFlyweight;

		public bool isInviteAccept = false;

		InviteData inviteData = new InviteData();
		public InviteData GetInviteData { get { return inviteData; } }

		public Dictionary<ushort, EliteDungeon> EliteDungeonTree = new Dictionary<ushort, EliteDungeon>();

		/// <summary>
		/// Starts at 1, not 0, and InitCashReviveCount resets it to 1.
		/// </summary>
		int cashReviveCount = 1;

		public class EliteDungeon
		{
			public ushort index;
			public System.DateTime endDateTime;
			public int success;
		}
		
		public class InviteData
		{
			public InviteData() { }

			public int EliteIndex { get; set; }
			public uint WorldHandle { get; set; }
			public uint WorldFrame { get; set; }
			public ushort ToInfraIndex { get; set; }
		}

		/// <summary>
		/// Clears only the dungeon table; the invite latch, revive count and flyweight stay as they
		/// are.
		/// </summary>
		public void Close( )
		{
			EliteDungeonTree.Clear();
		}


		/// <summary>
		/// Returns false and keeps the first invite's data when an invite is already held.
		/// </summary>
		public bool CaptureInvite(int eliteIndex, uint worldHandle, uint worldFrame, ushort toInfraIndex)
		{
			if (isInviteAccept == true)
				return false;
			isInviteAccept = true;
			inviteData.EliteIndex = eliteIndex;
			inviteData.WorldHandle = worldHandle;
			inviteData.WorldFrame = worldFrame;
			inviteData.ToInfraIndex = toInfraIndex;
			return true;
		}

		/// <summary>
		/// Zeroes every invite field so stale data cannot outlive the release.
		/// </summary>
		public bool ReleaseInvite()
		{
			if (isInviteAccept == false)
				return false;
            isInviteAccept = false;
            inviteData.EliteIndex = 0;
			inviteData.WorldHandle = 0;
			inviteData.WorldFrame = 0;
			inviteData.ToInfraIndex = 0;
			return true;
		}

		public void InitCashReviveCount(Flyweight eliteFlyweight)
		{
			cashReviveCount = 1;
			this.eliteFlyweight = eliteFlyweight;
		}

		public void AddCashReviveCount()
		{
			cashReviveCount++;
		}

		public void SetCashReviveCount(int cashReviveCount)
		{
			this.cashReviveCount = cashReviveCount;
		}

		public int GetCashReviveCount()
		{
			return cashReviveCount;
		}

		public Flyweight GetEliteFlyweight()
		{
			return eliteFlyweight;
		}
		
		public void Deserialize(AReader reader)
		{
			const bool REQUIRE = true;
			bool bResult;
			
			byte elitePlayCount;
			bResult = reader.Read(out elitePlayCount); Trace.Assert(REQUIRE == bResult);

			// The count is a byte, so one stream holds at most 255 dungeon records.
			for (byte i = 0; i < elitePlayCount; i++)
			{
				EliteDungeon elitePlay = new EliteDungeon();
				bResult = reader.Read(out elitePlay.index); Trace.Assert(REQUIRE == bResult);
				bResult = reader.Read(out elitePlay.endDateTime); Trace.Assert(REQUIRE == bResult);
				bResult = reader.Read(out elitePlay.success); Trace.Assert(REQUIRE == bResult);
				// Add throws if a dungeon index is already in the table, either from earlier in
				// the stream or from an earlier call without Close.
				EliteDungeonTree.Add(elitePlay.index, elitePlay);
			}
		}
	}
}
