/*
 * Handles the channel list refresh reply: on a successful ack the GameServer entity deserializes a
 * server group from the rest of the packet, and that group goes to OnRefreshChannelList.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_RefreshChannelList : IPacket
	{
		public QA_RefreshChannelList()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_RefreshChannelList; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				NFeature.GameServer.Group group = Logic.Static.Entity.GameServer.DeserializeGroup(reader);
				Logic.NEvent.Static.GameUser.OnRefreshChannelList(group);
			}
		}
	}
}
