/*
 * Reads a point notice (nth, wave, point) that carries no ack, stores the point and raises the
 * add-point event with all three values.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class SN_AddPoint : IPacket
	{
		public uint	Code					{ get {return Game.ThemaDungeon.SN_NetPyramidAddPoint;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool									result;

			int										nth;
			result = reader.Read(out nth);

			int										wave;
			result = reader.Read(out wave);

			int										point;
			result = reader.Read(out point);

			// Stored before the event fires, so handlers that read the user state already see the
			// new total.
			Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Point	= point;
			GameThemaDungeon.OnNetPyramidAddPoint(nth, wave, point);
		}
	}
}
