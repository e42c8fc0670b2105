/*
 * Delivers an all-chat message. After a successful ack it reads the sender's character number,
 * handle and message text. It resolves the handle to an agent and raises ReceiveChatMessage with
 * that agent.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class SN_ChatAll : IPacket
	{
		public SN_ChatAll()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_ChatAll; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				ulong charNo;
				check = reader.Read(out charNo);

				uint sendHandle;
				check = reader.Read(out sendHandle);

				string message;
				check = reader.Read(out message);

				Swift.Infra.Trace.Assert(check == true);

				NFeature.IAgent agent = NFeature.NAgent.Static.Container.Search(sendHandle);
				// A handle missing from the agent container is accepted only when it is the local
				// user's own handle; any other unknown sender's message is dropped.
				if (agent == null)
				{
					if (sendHandle == Logic.Static.Entity.User.Handle)
					{
						agent = Logic.Static.Entity.User;
					}
					else
					{
						return;
					}
				}

				Logic.NEvent.Static.GameUser.ReceiveChatMessage(agent, charNo, message);
			}
		}
	}
}
