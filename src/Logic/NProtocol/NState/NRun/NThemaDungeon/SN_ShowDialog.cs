/*
 * Reads one int dialog index from the packet and raises the show-dialog event with it.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_ShowDialog : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_ShowDialog;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool									R_OK = true;

			bool									result;

			int				index;
			result = reader.Read(out index);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnShowDialog(index);
		}
	}
}
