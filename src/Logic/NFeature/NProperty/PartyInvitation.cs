/*
 * Keeps pending party invitations in arrival order. Each Invite captures the requester's identity,
 * location indices and party settings as received, and the queue hands them out first in, first
 * out.
 */
using System.Collections.Generic;

namespace Logic.NFeature.NProperty
{
    public class PartyInvitation
    {
        public class Invite
        {
            public ulong Tick;
            public ulong requesterCharNo;
            public uint requesterHandle;
            public string requesterCharName;
            public uint PartyFrame;
            public ushort infraIndex;
            public ushort channelIndex;
            public bool partyExp;

            public Invite(ulong tick, ulong requesterCharNo, uint requesterHandle, string requesterCharName, uint PartyFrame,
                        ushort infraIndex, ushort channelIndex, bool partyExp)
            {
                Tick = tick;
                this.requesterCharNo = requesterCharNo;
                this.requesterHandle = requesterHandle;
                this.requesterCharName = requesterCharName;
                this.PartyFrame = PartyFrame;
                this.infraIndex = infraIndex;
                this.channelIndex = channelIndex;
                this.partyExp = partyExp;
            }
        }

        /// <summary>
        /// Public and mutable, so callers enqueue and dequeue directly; nothing here limits its
        /// length or filters repeated invitations.
        /// </summary>
        public Queue<Invite> Queue = new Queue<Invite>();
    }
}
