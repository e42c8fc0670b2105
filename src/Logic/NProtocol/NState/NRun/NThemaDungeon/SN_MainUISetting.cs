/*
 * Reads one on/off flag, stores it as the pyramid main-UI state, then raises the main UI setting
 * event.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_MainUISetting : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_MainUISetting;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			bool			on;
			result = reader.Read(out on);
			Swift.Infra.Trace.Assert(R_OK == result);

			// Stored before the event so handlers that read the pyramid state see the new value.
			Logic.Static.Entity.User.ThemaDungeon.NetPyramid.MainUI	= on;

			GameThemaDungeon.OnMainUISetting(on);
		}
	}
}
