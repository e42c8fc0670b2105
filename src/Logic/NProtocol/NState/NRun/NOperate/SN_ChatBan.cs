/*
 * Handles the chat-ban notice by reading one DateTime and storing it as the account's chat-ban
 * time record.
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
    /// [SN_ChatBan]
    ///</summary>
    //  =============================================================================
    public class SN_ChatBan : IPacket
    {
        //  =========================================================================
        public SN_ChatBan()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.SN_ChatBan; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool read;
            DateTime dataTime;
            // This DateTime is the only field in the payload, and it is stored as received.
            read = reader.Read(out dataTime);
            Trace.Assert(true == read);

            // The value is overwritten, not merged, so a later ban notice replaces an earlier
            // time; the unban notice resets it.
            Logic.Static.Entity.Account.TimeRecord.ChatBan.dateTime = dataTime;
        }
        //  =========================================================================
    }
}
