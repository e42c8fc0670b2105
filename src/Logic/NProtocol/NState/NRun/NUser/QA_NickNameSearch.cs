/*
 * Reports the nickname search reply as a bare result: OnUserSearchResult gets false on a failed
 * ack and true otherwise, and nothing is read after the ack.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_NickNameSearch : IPacket
	{
		public QA_NickNameSearch()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_NickNameSearch; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					Logic.NEvent.Static.GameUser.OnUserSearchResult(false);
					return;
				}

				Logic.NEvent.Static.GameUser.OnUserSearchResult(true);
			}
		}
	}
}
