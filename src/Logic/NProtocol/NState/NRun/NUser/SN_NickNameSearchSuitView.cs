/*
 * Completes a nickname search view. It reads a character number, finds the pending entry created
 * by SN_NickNameSearchCharView, and adds the suit table indexes and pet slot options from the
 * packet. It then raises the completion event with that entry and removes the entry from the
 * pending tree.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Clock;
    using Swift.Infra.Network.Packet;

    internal class SN_NickNameSearchSuitView : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_NickNameSearchSuitView;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            bool read;

            ulong charNo;
            read = reader.Read(out charNo);
            Swift.Infra.Trace.Assert(primitive == read);

            int suitListCount;
            int petListCount;

            NConfig.NickNameSearchUserView.Info userViewInfo = null;
            bool bResult = NConfig.Static.NickNameSearchUserView.Tree.TryGetValue(charNo, out userViewInfo);
            // Without a pending entry the handler returns before the lists, leaving the rest of
            // the packet unread.
            if (!bResult) return;//받아오지 못했음

            read = reader.Read(out suitListCount);
            Swift.Infra.Trace.Assert(primitive == read);
            // Each suit is a single int, so a suitListCount of 2 reads two ints. Suits are
            // appended to the entry's list.
            for (int i = 0; i < suitListCount; ++i)
            {
                int tableIndex;
                read = reader.Read(out tableIndex);
                Swift.Infra.Trace.Assert(primitive == read);

                userViewInfo.suits.Add(tableIndex);
            }
            
            read = reader.Read(out petListCount);
            Swift.Infra.Trace.Assert(primitive == read);

            // Each pet record has five fields. Level, exp and satiety are read only to move the
            // reader past them; only the option is kept.
            for (int i = 0; i < petListCount; ++i)
            {
                byte slotIndex;
                read = reader.Read(out slotIndex);
                Swift.Infra.Trace.Assert(primitive == read);

                int optionIndex;
                read = reader.Read(out optionIndex);
                Swift.Infra.Trace.Assert(primitive == read);

                int Level;
                read = reader.Read(out Level);
                Swift.Infra.Trace.Assert(primitive == read);

                int exp;
                read = reader.Read(out exp);
                Swift.Infra.Trace.Assert(primitive == read);

                int nSatiety;
                read = reader.Read(out nSatiety);
                Swift.Infra.Trace.Assert(primitive == read);

                // A repeated slot index overwrites the earlier option: slot 1 with options 10 and
                // then 12 keeps 12.
                if (false == userViewInfo.treePets.ContainsKey(slotIndex))
                    userViewInfo.treePets.Add(slotIndex, optionIndex);
                else
                    userViewInfo.treePets[slotIndex] = optionIndex;
            }

            // The event fires before removal, so the entry is still in the tree while listeners
            // run.
            Logic.NEvent.Static.GameUser.OnCompleteUserSearchView(userViewInfo);

            NConfig.Static.NickNameSearchUserView.Tree.Remove(charNo);
        }
    }
}
