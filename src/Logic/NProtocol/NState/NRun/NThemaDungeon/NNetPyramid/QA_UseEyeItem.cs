/*
 * Handles the eye-item reply. On a successful ack it reads the player's point total, stores it on
 * the pyramid state and raises the point-change event.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class QA_UseEyeItem : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_UseEyeItem;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}


				bool									result;

				int										point;
				result = reader.Read(out point);

				Swift.Infra.Trace.Assert(R_OK == result);

				// The value replaces the stored point rather than adding to it. For example, a
				// stored 40 and a packet value of 25 leave 25.
				Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Point	= point;
				GameThemaDungeon.OnNetPyramidChangePoint(point);
			}
		}
	}
}
