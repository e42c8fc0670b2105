/*
 * Updates a known friend after a world change. It reads the same eight fields as
 * SN_FriendChangeTicket, in the same order: character number, channel, name, job, level, map
 * index, logout time and slot-world index. The stored record is rewritten only when the friend
 * exists and has FriendData. The previously stored Online value is reused instead of being
 * changed.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Logic.NFeature.NProperty;
    using Swift.Infra.Clock;
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 친구를 발견한 것이다
    /// </summary>
    internal class SN_FriendChangeWorld : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendChangeWorld;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            ulong charNo;
            ushort channelIndex;
            string charName;
            ushort job;
            ushort level;
            int mapIndex;
            System.DateTime logoutTime;
            int slotWorldIndex;
            bool read;


            read = reader.Read(out charNo);
            read = reader.Read(out channelIndex);
            read = reader.Read(out charName);
            read = reader.Read(out job);
            read = reader.Read(out level);
            read = reader.Read(out mapIndex);
            read = reader.Read(out logoutTime);
            read = reader.Read(out slotWorldIndex);

            Swift.Infra.Trace.Assert(primitive == read);

            const bool IS_ONLINE = true;

            var friend = Logic.Static.Entity.User.Friend;
            var find = friend.Search(charNo);

            if (null == find)
                return;

            if (null == find.FriendData)
                return;

            friend.InsertData(charNo, find.FriendData.Online, find.FriendData.InfraIndex, channelIndex, charName, job, level, mapIndex, logoutTime, slotWorldIndex);
            // The record update above has already happened; a missing GameFriend listener only
            // suppresses the refresh.
            if (null == Logic.NEvent.Static.GameFriend)
                return;

            // The refresh passes the constant IS_ONLINE, never the stored flag, along with the new
            // channel, level, map and logout time.
            Logic.NEvent.Static.GameFriend.OnReflashItem(charNo, IS_ONLINE, channelIndex, level, mapIndex, logoutTime);
        }
    }
}
