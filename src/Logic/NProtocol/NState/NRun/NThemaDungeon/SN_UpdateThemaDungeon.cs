/*
 * Applies a server update to one thema dungeon challenge. It reads an index, a success value and a
 * challenge end time in that order. It then looks the challenge up in the user's ChallengeTree and
 * overwrites those two fields on it.
 */
using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	internal class SN_UpdateThemaDungeon : IPacket
	{
		public SN_UpdateThemaDungeon()
		{
		}

		public uint Code { get { return NProtocol.NCode.Game.ThemaDungeon.SN_UpdateThemaDungeon; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			int index;
			check = reader.Read(out index);

			int success;
			check = reader.Read(out success);

			System.DateTime challengeEndTime;
			check = reader.Read(out challengeEndTime);

			Swift.Infra.Trace.Assert(check == true);

			NFeature.User user = Logic.Static.Entity.User;
			NFeature.NProperty.ThemaDungeon themaDungeon = user.ThemaDungeon;
			NFeature.NProperty.ThemaDungeon.Challenge challenge = null;
			bool result = themaDungeon.ChallengeTree.TryGetValue(index, out challenge);
			// An index that is not in ChallengeTree fails the assert and returns, so no challenge
			// is changed.
			if (result == false)
			{
				Swift.Infra.Trace.Assert(false);
				return;
			}
			challenge.success = success;
			// The new DateTime is built from the tick count alone, so its Kind is Unspecified
			// whatever Kind the value read from the packet had.
			challenge.challengeEndTime = new System.DateTime(challengeEndTime.Ticks);
		}
	}
}
