/*
 * Reads the killer's and the dying character's numbers, in that order, and raises the kill notify
 * event with both.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_KillNotify : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_KillNotify;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			int				killerCharNo;
			result = reader.Read(out killerCharNo);

			int				dyingCharNo;
			result = reader.Read(out dyingCharNo);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnKillNotify(killerCharNo, dyingCharNo);
		}
	}
}
