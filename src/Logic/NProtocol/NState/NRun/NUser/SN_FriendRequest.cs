/*
 * Forwards an incoming friend invitation. It reads the sender's character number, handle and name,
 * in that order, and passes all three to the friend invite event. Nothing is stored locally, so
 * the friend list is left untouched by this packet.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 누군가 초대보냈다
    /// </summary>
    internal class SN_FriendRequest : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendRequest;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            ulong fromCharNo;
            uint fromHandle;
            string fromCharName;

            bool read;
            read = reader.Read(out fromCharNo);
            read = reader.Read(out fromHandle);
            read = reader.Read(out fromCharName);

            Swift.Infra.Trace.Assert(primitive == read);

            Logic.NEvent.Static.GameFriend.OnInvite(fromCharNo, fromHandle, fromCharName);
        }
    }
}
