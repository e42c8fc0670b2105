/*
 * Handles the friend delete reply. Its only reaction is to raise OnNotExistFriend when the ack
 * carries one specific error code; every other result is ignored.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_FriendDelete : IPacket
	{
		public QA_FriendDelete()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_FriendDelete; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Error == 268644480u)
				{
					Logic.NEvent.Static.GameFriend.OnNotExistFriend();
				}
			}
		}
	}
}
