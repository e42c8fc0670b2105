/*
 * Removes a friend on either side of a deletion. It reads the acting character number and a friend
 * character number. If the actor is the local user, the entry to remove is friendCharNo; otherwise
 * it is the actor's own number. In both branches the entry must exist with FriendData, and its
 * Name is read before removal so the delete event can show it.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_FriendDelete : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_FriendDelete;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;
            ulong charNo;
            ulong friendCharNo;

            read = reader.Read(out charNo);
            read = reader.Read(out friendCharNo);

            Swift.Infra.Trace.Assert(primitive == read);

            // Example: with a local number of 100, the pair (100, 200) removes 200, while (300,
            // 100) removes 300.
            ulong myCharNo = Logic.Static.Entity.User.Property.Player.CharNo;
            NFeature.NProperty.Friend friend = Logic.Static.Entity.User.Friend;

            //내가 친구를 삭제하려 했을때 상대의 답변이 오는 상황이다.
            if (myCharNo == charNo)
            {
                var find = friend.Search(friendCharNo);

                if (null == find)
                    return;

                if (null == find.FriendData)
                    return;

                // find still holds the removed entry, so FriendData.Name remains available for
                // OnDelete after Remove.
                Logic.Static.Entity.User.Friend.Remove(friendCharNo);
                Logic.NEvent.Static.GameFriend.OnDelete(friendCharNo, find.FriendData.Name);
            }

            //내가 친구를 삭제했다 (상대의 답변으로 인해서 신호가 왔다)
            else
            {
                var find = friend.Search(charNo);

                if (null == find)
                    return;

                if (null == find.FriendData)
                    return;

                Logic.Static.Entity.User.Friend.Remove(charNo);
                Logic.NEvent.Static.GameFriend.OnDelete(charNo, find.FriendData.Name);
            }
        }
    }
}
