/*
 * Reads an invitation notice and raises the invited event with its fields: created tick, inviter
 * name, a long init cash, flightIndex, mode index and a ushort difficulty, in that order. Nothing
 * is stored.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_Invite : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_Invite;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			ulong			createTick;
			result = reader.Read(out createTick);

			string			charName;
			result = reader.Read(out charName);

			long			initCash;
			result = reader.Read(out initCash);

			int				flightIndex;
			result = reader.Read(out flightIndex);

			int				modeIndex;
			result = reader.Read(out modeIndex);

			ushort			difficulty;
			result = reader.Read(out difficulty);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnInvited(createTick, charName, initCash, flightIndex, modeIndex, difficulty);
		}
	}
}
