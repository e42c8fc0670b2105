/*
 * Consumes the ack for the pyramid start request. The using block disposes it on both paths, and
 * nothing else happens on success or failure.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class QA_Start : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_NetPyramidStart;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}
			}
		}
	}
}
