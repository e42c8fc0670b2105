/*
 * Marks friends online in a batch. A leading first flag and a single channel index are read, and
 * per-friend records follow until a character-number Read fails. Each record is stored as online
 * on that shared channel, then looked up again and announced with an online event and a refresh
 * built from the stored data. Friends marked NewFriend also get an insert event.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_FriendOnline : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendOnline;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;
            bool first;
            ushort channelIndex;

            // Neither header read is asserted, and first is only read so that the reader moves
            // past it.
            read = reader.Read(out first);
            read = reader.Read(out channelIndex);

            while (true)
            {
                ulong charNo;
                ushort infraIndex;
                string charName;
                ushort job;
                ushort level;
                int mapIndex;
                System.DateTime logoutTime;
                int slotWorldIndex;

                read = reader.Read(out charNo);
                
                // No count is sent; a failed Read of the next character number marks the end of
                // the list.
                if (false == read)
                    break;

                read = reader.Read(out infraIndex);
                read = reader.Read(out charName);
                read = reader.Read(out job);
                read = reader.Read(out level);
                read = reader.Read(out mapIndex);
                read = reader.Read(out logoutTime);
                read = reader.Read(out slotWorldIndex);

                // read is overwritten by each Read, so the assert sees only the result of the
                // slot-world read.
                Swift.Infra.Trace.Assert(primitive == read);

                const bool IS_ONLINE = true;

                var User_Friend = Logic.Static.Entity.User.Friend;

                User_Friend.InsertData(charNo, IS_ONLINE, channelIndex, infraIndex, charName, job, level, mapIndex, logoutTime, slotWorldIndex);
                var info = User_Friend.Search(charNo);
                // This return, like the GameFriend check, leaves the whole handler, so any records
                // after this one are not read.
                if (null == info || null == info.FriendData)
                    return;

                if (info.NewFriend)
                    Logic.NEvent.Static.GameFriend.OnFriendInsert(charNo);

                if (null == Logic.NEvent.Static.GameFriend)
                    return;

                Logic.NEvent.Static.GameFriend.OnOnline(charNo);
                Logic.NEvent.Static.GameFriend.OnReflashItem(info.FriendData.CharNo, info.FriendData.Online, info.FriendData.ChannelIndex, info.FriendData.Level, info.FriendData.WorldIndex, info.FriendData.LogoutTime);
            }
        }
    }
}
