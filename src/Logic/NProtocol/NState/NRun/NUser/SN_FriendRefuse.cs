/*
 * Reads the refusing character's name and forwards it to the friend refuse event. There is no ack
 * header and no other field, and the friend list is not consulted.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 친구를 거절했다
    /// </summary>
    internal class SN_FriendRefuse : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendRefuse;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            string charName;
            bool read;
            read = reader.Read(out charName);

            Swift.Infra.Trace.Assert(primitive == read);

            Logic.NEvent.Static.GameFriend.OnFriendRefuse(charName);
        }
    }
}
