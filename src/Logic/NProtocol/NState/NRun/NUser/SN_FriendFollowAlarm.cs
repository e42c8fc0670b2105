/*
 * Forwards a friend follow alarm. After a successful ack it reads a character number and passes it
 * to the game-user event. The number is read as a 4-byte uint, unlike the 8-byte ulong character
 * numbers read by the other friend handlers here.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_FriendFollowAlarm : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendFollowAlarm;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (false == headerAck.Success)
                    return;

                uint charNo;
                bool read = reader.Read(out charNo);

                Swift.Infra.Trace.Assert(primitive == read);

                Logic.NEvent.Static.GameUser.OnFriendFollowAlarm(charNo);
            }
        }
    }
}
