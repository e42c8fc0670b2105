/*
 * Reads a party invitation: number, sender handle, name, class, level, channel and channel-change
 * flag. It queues the invitation with the current channel tick, then raises one of two events.
 * With a party, the data goes to the join request event without the channel-change flag; without a
 * party, it goes to the invite event with that flag.
 */
using System.Collections.Generic;

using Logic.NFeature;
using Logic.NFeature.NProperty;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Invite : IPacket
    {
        #region Constructors
        public SN_Invite() { }

        public uint Code { get { return NCode.Game.Party.SN_Invite; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            ulong invitationNo;
            ret = reader.Read(out invitationNo);

            uint invitationHandle;
            ret = reader.Read(out invitationHandle);

            string invitationName;
            ret = reader.Read(out invitationName);

            uint invitationClass;
            ret = reader.Read(out invitationClass);

            ushort invitationLevel;
            ret = reader.Read(out invitationLevel);

            ushort channel;
            ret = reader.Read(out channel);

            bool channelChange;
            ret = reader.Read(out channelChange);
            // Only the channel-change read is asserted; the earlier reads overwrite ret unchecked.
            Swift.Infra.Trace.Assert(depend_true == ret);

            // The channel tick is taken at the moment the packet is handled and stored with the
            // invite.
            PartyInvitation.Invite invite = new PartyInvitation.Invite(
				Logic.Static.Entity.Channel.Tick,
				invitationNo,
                invitationHandle,
                invitationName,
                invitationClass,
                invitationLevel,
				channel,
				channelChange);

            // The invite is queued before either event fires, so handlers can already find it in
            // the queue.
            Logic.Static.Entity.User.PartyInvitation.Queue.Enqueue(invite);

            if (Logic.Static.Entity.User.Property.Player.Party != null)
            {
                Logic.NEvent.Static.GameParty.OnJoinRequest(invitationNo, invitationHandle, invitationName, invitationClass, invitationLevel, channel);
            }
            else
            {
                Logic.NEvent.Static.GameParty.OnInvite(invitationNo, invitationHandle, invitationName, invitationClass, invitationLevel, channel, channelChange);
            }
        }
        #endregion
    }
}
