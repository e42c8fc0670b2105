/*
 * Handles the chat-unban notice by resetting the account's chat-ban time to DateTime.MinValue; the
 * payload is not read.
 */
using System;
using Code = Logic.NProtocol.Code;
using NFeature = Logic.NFeature;
using Swift.Infra;
using Swift.Infra.Network;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [SN_ChatUnBan]
    ///</summary>
    //  =============================================================================
    public class SN_ChatUnBan : IPacket
    {
        //  =========================================================================
        public SN_ChatUnBan()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.SN_ChatUnBan; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // DateTime.MinValue is the value this code uses for a cleared ban. The ban notice
            // stores the time it receives in the same field.
            Logic.Static.Entity.Account.TimeRecord.ChatBan.dateTime = System.DateTime.MinValue;
        }
        //  =========================================================================
    }
}
