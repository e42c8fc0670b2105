/*
 * Handles the server notice of the account's cash. No ack precedes the payload: it reads one long,
 * stores it as the Account's Cash, and raises OnChangeCrystal.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class SN_ChangeCrystal : IPacket
	{
		public SN_ChangeCrystal()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_ChangeCrystal; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check;

			// 캐쉬
			long cash;
			check = reader.Read(out cash);

			Logic.Static.Entity.Account.Cash = cash;
			Logic.NEvent.Static.GameJoin.OnChangeCrystal();
		}
	}
}
