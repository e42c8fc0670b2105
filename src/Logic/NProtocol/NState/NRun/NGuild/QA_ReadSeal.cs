/*
 * Reads sealer records (character number, place, rewarded flag) until no further character number
 * can be read, then passes the list to the read-seal event. This reply has no ack in front of the
 * records.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_ReadSeal : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_ReadSeal; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            System.Collections.Generic.List<Logic.NFeature.Guild.Sealer> sealerList = new System.Collections.Generic.List<Logic.NFeature.Guild.Sealer>();
            while (true)
            {
                parseFlag = reader.Read(out System.UInt64 charNo);
                // A failed read of the leading field ends the list. An empty payload yields an
                // empty list, which is still sent to the event.
                if (false == parseFlag) { break; }

                parseFlag = reader.Read(out System.Int32 place);
                parseFlag = reader.Read(out System.Boolean rewarded);

                Logic.NFeature.Guild.Sealer sealer = new Logic.NFeature.Guild.Sealer();
                sealer.charNo = charNo;
                sealer.place = place;
                sealer.rewarded = rewarded;

                sealerList.Add(sealer);
            }

            Logic.NEvent.Static.GameGuild.OnReadSeal(sealerList);
        }
    }
}
