/*
 * Handles the friend follow reply. A failed ack reports false with the error code and then sends a
 * world sync. A successful ack reads an isFollow flag and reports it together with the ack's error
 * value.
 */
using System;
using System.Linq;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_FriendFollow : IPacket
	{
		public QA_FriendFollow()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_FriendFollow; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					Logic.NEvent.Static.GameUser.OnFriendFollowResult(false, ack.Error);
					// The sync is sent after the failure event and uses the index of the world
					// flyweight that the user currently holds.
					NPerform.NGame.NWorld.CN_Sync.Send(Logic.Static.Entity.User.Property.World.Flyweight.Index);
					return;
				}

				bool isFollow;
				check = reader.Read(out isFollow);

				Swift.Infra.Trace.Assert(check == true);

				Logic.NEvent.Static.GameUser.OnFriendFollowResult(isFollow, ack.Error);
			}
		}
	}
}
