/*
 * After a successful ack, reads a count and then that many search entries, each parsed by
 * SearchInfo from the same reader. It hands the list to the name-search event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_SearchName : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_SearchName; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.UInt32 searchCount);
                Swift.Infra.Trace.Assert(true == parseFlag);

                System.Collections.Generic.List<Logic.NFeature.Guild.SearchInfo> info = new System.Collections.Generic.List<Logic.NFeature.Guild.SearchInfo>();

                // A count of 0 skips the loop and delivers an empty list. Each SearchInfo is built
                // from the reader's current position, so the entries are parsed back to back in
                // packet order.
                for (System.UInt32 i = 0; i < searchCount; i++)
                {
                    var temp = new Logic.NFeature.Guild.SearchInfo((Swift.Infra.IO.AReader)reader);
                    info.Add(temp);
                }

                Logic.NEvent.Static.GameGuild.OnSearchName(info);
            }
        }
    }
}
