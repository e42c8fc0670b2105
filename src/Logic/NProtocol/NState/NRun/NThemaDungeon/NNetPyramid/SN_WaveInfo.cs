/*
 * Reads the nth and wave numbers of a wave notice and raises the wave-info event with them. No
 * state is kept here.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class SN_WaveInfo : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_NetPyramidWaveInfo;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool				result;

			int					nth;
			result = reader.Read(out nth);

			int					wave;
			result = reader.Read(out wave);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnNetPyramidWaveInfo(nth, wave);
		}
	}
}
