/*
 * After a successful ack, resets the pending joining guild number to 0 and raises the
 * unrequest-join event. A failed ack leaves the pending number unchanged.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_UnrequestJoin : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_UnrequestJoin; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo = 0;

                Logic.NEvent.Static.GameGuild.OnUnrequestJoin();
            }
        }
    }
}
