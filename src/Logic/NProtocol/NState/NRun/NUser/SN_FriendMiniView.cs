/*
 * Adds a newly confirmed friend from a profile packet. After a successful ack it reads character
 * number, infra index, name, job, level, map index, logout time and slot-world index. The friend
 * is stored as offline on channel 0 and copied into the ranking friend list. It is then announced
 * to both the friend list and the cash-shop friend list.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_FriendMiniView : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendMiniView;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                bool read;
                ulong charNo;
                ushort infraIndex;
                string charName;
                ushort job;
                ushort level;
                int mapIndex;
                System.DateTime logoutTime;
                int slotWorldIndex;

                read = reader.Read(out charNo);
                read = reader.Read(out infraIndex);
                read = reader.Read(out charName);
                read = reader.Read(out job);
                read = reader.Read(out level);
                read = reader.Read(out mapIndex);
                read = reader.Read(out logoutTime);
                read = reader.Read(out slotWorldIndex);

                Swift.Infra.Trace.Assert(primitive == read);

                // The packet carries no online state or channel, so fixed defaults are stored;
                // SN_FriendOnline writes real values for the friend when it arrives.
                bool online = false;
                ushort channel = 0;

                var User = Logic.Static.Entity.User;
                var User_Friend = User.Friend;

                User_Friend.InsertData(charNo, online, channel, infraIndex, charName, job, level, mapIndex, logoutTime, slotWorldIndex);
                var ranking = NFeature.NProperty.Ranking.GetRanking();
                // The ranking entry is filled from this packet's fields only: 0 as the first
                // argument, null where nothing is available, and the name, job, level and
                // character number.
                var addData = new Logic.NFeature.NProperty.Ranking.Data(0, charName,
                    job, level, null, charNo);
                ranking.AddFriend(charNo, addData);

                //친구목록에 새로운 이벤트 오픈
                Logic.NEvent.Static.GameFriend.OnFriendInsert(charNo);

                //캐시샵 친구목록에 새로운 이벤트 오픈
                Logic.NEvent.Static.GameFriend.OnCashShopFriendInsert(charNo);
            }
        }
    }
}
