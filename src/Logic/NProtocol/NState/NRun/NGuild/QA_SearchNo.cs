/*
 * After a successful ack, reads a count followed by that many SearchInfo entries and passes the
 * resulting list to the search-by-number event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_SearchNo : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_SearchNo; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.UInt32 searchCount);
                Swift.Infra.Trace.Assert(true == parseFlag);

                System.Collections.Generic.List<Logic.NFeature.Guild.SearchInfo> info = new System.Collections.Generic.List<Logic.NFeature.Guild.SearchInfo>();

                // With a count of 0 the list stays empty but the event still fires. Entries are
                // parsed one after another from the same reader, so their order matches the
                // packet.
                for (System.UInt32 i = 0; i < searchCount; i++)
                {
                    var temp = new Logic.NFeature.Guild.SearchInfo((Swift.Infra.IO.AReader)reader);
                    info.Add(temp);
                }

                Logic.NEvent.Static.GameGuild.OnSearchNo(info);
            }
        }
    }
}
