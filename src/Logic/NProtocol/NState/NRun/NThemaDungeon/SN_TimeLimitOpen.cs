/*
 * Handles the server notice that a thema dungeon's time limit has opened: it reads one end time
 * from the packet and passes it straight to the OnTimeLimitOpen game event.
 */
using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	internal class SN_TimeLimitOpen : IPacket
	{
		public SN_TimeLimitOpen()
		{
		}

		public uint Code { get { return NProtocol.NCode.Game.ThemaDungeon.SN_ThemaDungeonTimeLimitOpen; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			System.DateTime endTime;
			check = reader.Read(out endTime);

			Swift.Infra.Trace.Assert(check == true);

			Logic.NEvent.Static.GameThemaDungeon.OnTimeLimitOpen(endTime);
		}
	}
}
