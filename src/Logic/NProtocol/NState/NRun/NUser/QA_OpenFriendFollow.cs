/*
 * Handles the open friend follow reply: on a successful ack it reads a world index and then a
 * channel index, both int, and raises OnOpenFriendFollow with them; a failed ack raises nothing.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_OpenFriendFollow : IPacket
	{
		public QA_OpenFriendFollow()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_OpenFriendFollow; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				int worldIndex;
				check = reader.Read(out worldIndex);

				int channelIndex;
				check = reader.Read(out channelIndex);

				Swift.Infra.Trace.Assert(check == true);

				Logic.NEvent.Static.GameUser.OnOpenFriendFollow(worldIndex, channelIndex);
			}
		}
	}
}
