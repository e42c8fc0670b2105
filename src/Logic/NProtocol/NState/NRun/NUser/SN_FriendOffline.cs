/*
 * Marks a known friend offline. It reads one character number, and if the friend and its
 * FriendData exist, it clears Online and stamps LogoutTime. It then raises the offline event and a
 * refresh built from the updated stored values.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Clock;
    using Swift.Infra.Network.Packet;

    internal class SN_FriendOffline : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendOffline;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;
            ulong charNo;

            read = reader.Read(out charNo);

            Swift.Infra.Trace.Assert(primitive == read);

            var find = Logic.Static.Entity.User.Friend.Search(charNo);
            if (null == find)
                return;

            if (null == find.FriendData)
                return;

            find.FriendData.Online = false;
            // The logout time comes from the server clock at the moment the packet is handled,
            // because the packet carries only the character number.
            find.FriendData.LogoutTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            Logic.NEvent.Static.GameFriend.OnOffline(charNo);
            // The refresh arguments are read back from FriendData after the update, so they report
            // Online as false along with the new logout time.
            Logic.NEvent.Static.GameFriend.OnReflashItem(find.FriendData.CharNo, find.FriendData.Online, find.FriendData.ChannelIndex, find.FriendData.Level, find.FriendData.WorldIndex, find.FriendData.LogoutTime);
        }
    }
}
