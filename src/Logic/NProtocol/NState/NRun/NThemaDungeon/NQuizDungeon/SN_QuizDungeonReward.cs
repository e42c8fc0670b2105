/*
 * Reads a reward identity string and its type. It resolves the identity to an event reward entry
 * and raises the quiz reward event with that entry.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonReward : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonReward;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string identity;
			result = reader.Read(out identity);

			uint    identityType;
			result = reader.Read(out identityType);

			Swift.Infra.Trace.Assert(R_OK == result);

			// Two silent exits: the type must equal the event reward frame value, and the identity
			// must be found by Search. Otherwise no event fires.
			if (identityType != Logic.Static.Entity.EventReward.Frame)
				return;

			NFeature.EventReward.Reward reward = Logic.Static.Entity.EventReward.Search(identity);
			if (reward == null)
				return;
			
			GameThemaDungeon.OnQuizDungeonReward(reward);
		}
	}
}
