/*
 * Consumes the ack of the stamina purchase reply and nothing more; success and failure both end
 * without any state change or event.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_PurchaseStamina : IPacket
	{
		public QA_PurchaseStamina()
		{
		}

		public uint Code { get { return 268634376u; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}
			}
		}
	}
}
