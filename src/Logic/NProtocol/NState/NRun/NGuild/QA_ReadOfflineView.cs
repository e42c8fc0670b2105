/*
 * Handles the reply to viewing an offline guild member. After a successful ack it reads the
 * member's character number and finds that guilder in the current guild. For an offline guilder it
 * stores a character view parsed from the remaining packet, schedules a re-sort and registers a
 * ranking entry built from that view. It then raises the offline-view event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_ReadOfflineView : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_ReadOfflineView; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.UInt64 charNo);
                Swift.Infra.Trace.Assert(true == parseFlag);

                //길드원 열람 잡기 
                Logic.NFeature.Guild.Guilder guilder = null;
                Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.TryGetValue(charNo, out guilder);

                // An unknown or online guilder stops the handler here, so the view bytes stay
                // unread and no event fires.
                if (null == guilder || true == guilder.online) { return; }

                guilder.viewData = new Logic.NFeature.Guild.CharacterView(reader);
                Logic.Static.Entity.User.Property.Guilder.Guild.AddSortFrame();

                Logic.NFeature.NProperty.Ranking ranking = Logic.NFeature.NProperty.Ranking.GetRanking();

                // The ranking entry takes its name, job index and level index from the view that
                // was just parsed, with 0 as the first argument.
                var data = new Logic.NFeature.NProperty.Ranking.Data(0, guilder.viewData.charName, guilder.viewData.job.Index.Value, guilder.viewData.level.Level.Index.Value, null, guilder.charNo);
                ranking.AddGuild(charNo, data);

                Logic.NEvent.Static.GameGuild.OnReadOfflineView(guilder);
            }
        }
    }
}
