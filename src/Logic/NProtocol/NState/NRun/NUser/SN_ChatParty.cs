/*
 * Handles a party chat message once the ack header reports success. It reads a character number, a
 * user handle and the text, then works out who spoke from local party state. For the local user's
 * own handle, the number and name come from the local player; for any other handle they come from
 * the party's UserTree, keyed by handle. The character number read from the packet is never
 * forwarded.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_ChatParty : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ChatParty;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                bool read;
                ulong charNo;
                uint userHandle;
                string szText;

                read = reader.Read(out charNo);
                read = reader.Read(out userHandle);
                read = reader.Read(out szText);

                Swift.Infra.Trace.Assert(primitive == read);

                var entity = Logic.Static.Entity.User;
                var party = entity.Property.Player.Party;

                // Without a party there is no member list to resolve the handle against, so the
                // message is dropped.
                if (null == party)
                    return;

                var myCharName = entity.Property.Player.CharName;

                // The user's own messages come back carrying its own handle, and these are
                // answered from the player's own fields without a tree lookup.
                if (userHandle == entity.Handle)
                    Logic.NEvent.Static.GameUser.ReceiveChatPartyMessage(entity.Property.Player.CharNo, userHandle, myCharName, szText);
                else
                {
                    NFeature.Party.Partner partner = new NFeature.Party.Partner();
                    bool found = entity.Property.Player.Party.UserTree.TryGetValue(userHandle, out partner);

                    // A handle that is not in UserTree ends the handler without raising an event.
                    if (!found)
                        return;

                    Logic.NEvent.Static.GameUser.ReceiveChatPartyMessage(partner.CharNo, userHandle, partner.CharName, szText);
                }
            }
        }
    }
}
