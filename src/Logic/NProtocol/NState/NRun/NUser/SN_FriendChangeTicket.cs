/*
 * Updates an existing friend's record from a full detail packet. It reads character number,
 * channel, name, job, level, map index, logout time and slot-world index. Friends that are not
 * already present, or that lack FriendData, are ignored. The stored Online value is passed back
 * into InsertData, so this packet does not change the friend's online state.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Logic.NFeature.NProperty;
    using Swift.Infra.Clock;
    using Swift.Infra.Network.Packet;

    internal class SN_FriendChangeTicket : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendChangeTicket;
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
            // The stored data is rewritten even when no GameFriend listener exists; only the
            // refresh notification is skipped.
            if (null == Logic.NEvent.Static.GameFriend)
                return;

            // Through IS_ONLINE the refresh always reports the friend as online, whatever the
            // stored Online flag says.
            Logic.NEvent.Static.GameFriend.OnReflashItem(charNo, IS_ONLINE, channelIndex, level, mapIndex, logoutTime);
        }
    }
}
