/*
 * Handles a member being removed from the party by handle. If the handle is the local user's, the
 * whole party is torn down and the player's own number and name are reported. Otherwise the member
 * is looked up and removed from UserTree, and its number and name are reported. Both branches end
 * with the kick event.
 */
using System.Collections.Generic;

using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Kick : IPacket
    {
        #region Constructors
        public SN_Kick() { }

        public uint Code { get { return NCode.Game.Party.SN_Kick; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            uint memberHandle;
            ret = reader.Read(out memberHandle);
            Swift.Infra.Trace.Assert(depend_true == ret);

            string memberName;
            ulong memberNo;

            // 강퇴당한 사람이 나인지
            if (memberHandle == Logic.Static.Entity.User.Handle)
            {
                Logic.Static.Entity.User.Property.Player.Party.Leader = null;
                Logic.Static.Entity.User.Property.Player.Party.UserTree.Clear();
                Logic.Static.Entity.User.Property.Player.Party = null;

                memberNo = Logic.Static.Entity.User.Property.Player.CharNo;
				memberName = Logic.Static.Entity.User.Property.Player.CharName;
				// An empty name falls back to the handle's decimal text; for example, handle 42 is
				// reported as "42".
				if (0 == memberName.Length)
					memberName = memberHandle.ToString();
			}
            // 아니면
            else
            {
                Party.Partner member = null;
                Logic.Static.Entity.User.Property.Player.Party.UserTree.TryGetValue(memberHandle, out member);
                // An unknown handle asserts and returns without the event, since there is no
                // number or name to report.
                if (null == member)
                {
                    Swift.Infra.Trace.Assert(false);
                    return;
                }

                // The member object was fetched before removal, so its number and name stay
                // available for the event.
                ret = Logic.Static.Entity.User.Property.Player.Party.UserTree.Remove(memberHandle);
                Swift.Infra.Trace.Assert(depend_true == ret);

                memberNo = member.CharNo;
                memberName = member.CharName;
            }

            Logic.NEvent.Static.GameParty.OnKick(memberHandle, memberName, memberNo);
        }
        #endregion
    }
}
