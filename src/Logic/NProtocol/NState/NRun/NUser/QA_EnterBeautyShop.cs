/*
 * Reports the server's answer to a beauty shop entry request: OnEnterBeautyShopAck gets false on a
 * failed ack and true otherwise, and nothing is read beyond the ack.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_EnterBeautyShop : IPacket
	{
		public QA_EnterBeautyShop()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_EnterBeautyShop; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					Logic.NEvent.Static.GameUser.OnEnterBeautyShopAck(false);
					return;
				}
				Logic.NEvent.Static.GameUser.OnEnterBeautyShopAck(true);
			}
		}
	}
}
