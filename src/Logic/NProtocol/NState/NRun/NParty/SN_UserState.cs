/*
 * Reads a character number, a connect flag and a logout time. It acts only when the number is the
 * local player's and a party exists. The connect flag is stored as the party's myRest. If myRest
 * is set while party experience is off, a notice is shown; if it is clear, checkTime is set one
 * second before the current server-local time.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_UserState : IPacket
    {
        #region Constructors
        public SN_UserState() { }

        public uint Code { get { return NCode.Game.Party.SN_UserState; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            ulong charNo;
            ret = reader.Read(out charNo);

            bool connect;
            ret = reader.Read(out connect);

            DateTime lastLogOutTime;
            ret = reader.Read(out lastLogOutTime);
            Swift.Infra.Trace.Assert(depend_true == ret);

            var currentParty = Logic.Static.Entity.User.Property.Player.Party;
            // Packets about other characters, or arriving with no party, change nothing.
            if (null != currentParty && charNo == Logic.Static.Entity.User.Property.Player.CharNo)
            {
                Logic.Static.Entity.User.Property.Player.Party.myRest = connect;

                if(Logic.Static.Entity.User.Property.Player.Party.myRest && !Logic.Static.Entity.User.Property.Player.PartyExp)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("PartyRest_Notice_Text_2");

                if(!Logic.Static.Entity.User.Property.Player.Party.myRest)
                    currentParty.checkTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(-1);
            }

        }
        #endregion
    }
}
