/*
 * Handles the friend request reply: on a successful ack it reads one character name and raises
 * GameFriend.OnInvite with it, and a failed ack ends without raising any event.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_FriendRequest : IPacket
	{
		public QA_FriendRequest()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_FriendRequest; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				string charName;
				check = reader.Read(out charName);

				Swift.Infra.Trace.Assert(check == true);

				Logic.NEvent.Static.GameFriend.OnInvite(charName);
			}
		}
	}
}
