/*
 * Handles the reply to a party chat message. After a successful ack it reads the sender handle and
 * the message text, then raises ReceiveChatPartyMessage with the sender's character number and
 * name. If the user has no party, the message is dropped.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_ChatParty : IPacket
	{
		public QA_ChatParty()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_ChatParty; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				uint sendHandle;
				check = reader.Read(out sendHandle);

				string message;
				check = reader.Read(out message);

				Swift.Infra.Trace.Assert(check == true);

				NFeature.User user = Logic.Static.Entity.User;
				NFeature.Party party = user.Property.Player.Party;
				if (party == null)
				{
					return;
				}

				string myCharName = user.Property.Player.CharName;

				// The local user is not looked up in UserTree; its number and name come from its
				// own player property.
				if (sendHandle == user.Handle)
				{
					Logic.NEvent.Static.GameUser.ReceiveChatPartyMessage(user.Property.Player.CharNo, sendHandle, myCharName, message);
					return;
				}

				NFeature.Party.Partner partner = new NFeature.Party.Partner();
				// A sender handle missing from the party's UserTree ends the handler without
				// raising any event.
				if (party.UserTree.TryGetValue(sendHandle, out partner) == false)
				{
					return;
				}

				Logic.NEvent.Static.GameUser.ReceiveChatPartyMessage(partner.CharNo, sendHandle, partner.CharName, message);
			}
		}
	}
}
