/*
 * Handles a server notice that has no payload: Execute reads nothing from the reader and only
 * raises the thema dungeon time warning event.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	internal class SN_TimeWarning : IPacket
	{
		public SN_TimeWarning()
		{
		}

		public uint Code { get { return NProtocol.NCode.Game.ThemaDungeon.SN_ThemaDungeonTimeWarning; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Logic.NEvent.Static.GameThemaDungeon.OnTimeWarning();
		}
	}
}
