/*
 * After a successful ack, reads sealer records (character number, place, rewarded flag) until the
 * leading read fails, then passes the list to the update-seal event. The record layout matches the
 * read-seal reply, but this reply is ack-prefixed and raises a different event.
 */
using UnityEngine;

namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_SelectSealed : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_SelectSealed; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                System.Collections.Generic.List<Logic.NFeature.Guild.Sealer> sealerList = new System.Collections.Generic.List<Logic.NFeature.Guild.Sealer>();

                while (true)
                {
                    parseFlag = reader.Read(out System.UInt64 charNo);
                    // The loop ends only when the character number read fails, so the number of
                    // records comes from the payload length rather than a count field.
                    if (false == parseFlag) { break; }

                    parseFlag = reader.Read(out System.Int32 place);
                    parseFlag = reader.Read(out System.Boolean rewarded);

                    Logic.NFeature.Guild.Sealer sealer = new Logic.NFeature.Guild.Sealer();
                    sealer.charNo = charNo;
                    sealer.place = place;
                    sealer.rewarded = rewarded;

                    sealerList.Add(sealer);
                }

                Logic.NEvent.Static.GameGuild.OnUpdateSeal(sealerList);
            }
        }
    }
}
