/*
 * Loads friend character numbers. A leading bool, first, is read and asserted; after it, character
 * numbers are read until a Read fails, and each one is inserted with that flag. When first is
 * false, the join-flow first-friends event is raised after the loop.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 친구
    /// </summary>
    internal class SN_Friend : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_Friend;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            bool read;
            bool first;
            read = reader.Read(out first);

            Swift.Infra.Trace.Assert(primitive == read);

            // The list has no count and ends where the stream runs out, so an empty list means
            // zero inserts.
            while (true)
            {
                ulong charNo;
                read = reader.Read(out charNo);

                if (false == read)
                    break;

                Logic.Static.Entity.User.Friend.Insert(charNo, first);
            }

            if (false == first)
                Logic.NEvent.Static.GameJoin.OnFirstFriends();
        }
    }
}
