/*
 * Starts a nickname search view. It reads a character number and a user handle, builds a View from
 * the rest of the packet, and parks it in a pending entry keyed by character number.
 * SN_NickNameSearchSuitView later adds suits and pets to that entry, raises the completion event
 * and removes it.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_NickNameSearchCharView : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_NickNameSearchCharView;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            bool read;

            ulong charNo;
            read = reader.Read(out charNo);
            Swift.Infra.Trace.Assert(primitive == read);

            uint userHandle;
            read = reader.Read(out userHandle);
            Swift.Infra.Trace.Assert(primitive == read);

            // The View constructor reads the remaining fields from reader, so it has to follow the
            // two reads above.
            NFeature.View info = new NFeature.View(charNo, userHandle, reader);

            NConfig.NickNameSearchUserView.Info infoUserView=null;

            //현재 이름조회하길 요청하는 View정보가 있다면 먼저 지우자
            if (NConfig.Static.NickNameSearchUserView.Tree.TryGetValue(charNo, out infoUserView))
                NConfig.Static.NickNameSearchUserView.Tree.Remove(charNo);

            //추가한다
            infoUserView = new NConfig.NickNameSearchUserView.Info();
            // A fresh Info replaces any earlier one, so suits and pets left from a previous search
            // of the same character are not carried over.
            NConfig.Static.NickNameSearchUserView.Tree.Add(charNo, infoUserView);

            infoUserView.view = info;
        }
    }
}
