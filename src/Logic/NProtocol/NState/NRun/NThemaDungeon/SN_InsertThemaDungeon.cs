/*
 * Records one challenge entry from the server. It reads index, success value and challenge end
 * time, packs them into a new Challenge object, and adds that object to the user's challenge tree
 * keyed by the same index. No event is raised.
 */
using System;
using Logic.NProtocol;
using Logic.NProtocol.NCode;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_InsertThemaDungeon : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_InsertThemaDungeon;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			int				index;
			result = reader.Read(out index);

			int				success;
			result = reader.Read(out success);

			DateTime		challengeEndTime;
			result = reader.Read(out challengeEndTime);

			Swift.Infra.Trace.Assert(R_OK == result);

			NFeature.User										user		= Logic.Static.Entity.User;
			NFeature.NProperty.ThemaDungeon						property	= user.ThemaDungeon;
			NFeature.NProperty.ThemaDungeon.Challenge			value		= new NFeature.NProperty.ThemaDungeon.Challenge();

				value.index				= index;
				value.success			= success;
				value.challengeEndTime	= challengeEndTime;

				// Each call adds a fresh object, so no Challenge instance is shared between
				// entries.
				property.ChallengeTree.Add(index, value);
		}
	}
}
