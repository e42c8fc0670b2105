/*
 * Handles the server's reply to viewing a guild notice. After a successful ack it reads the
 * character number and notice index, then builds a character view from the rest of the packet. It
 * attaches that view to the matching notice in the current guild's notice tree and raises the
 * notice-view event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_ReadNoticeView : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_ReadNoticeView; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            // The ack is built from the reader before any payload field is read. When it reports
            // failure, the handler returns without touching guild state.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.UInt64 charNo);
                parseFlag = reader.Read(out System.Int64 index);
                Swift.Infra.Trace.Assert(true == parseFlag);

                //길드 공지사항 보기 
                Logic.NFeature.Guild.CharacterView character = new Logic.NFeature.Guild.CharacterView(reader);

                Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

                Logic.NFeature.Guild.Notice notice = null;
                // An index missing from the tree leaves notice null, and the event below still
                // fires with null.
                guild.NoticeTree.TryGetValue(index, out notice);

                if (notice != null)
                {
                    notice.viewData = character;
                }

                Logic.NEvent.Static.GameGuild.OnReadNoticeView(notice);
            }
        }
    }
}
