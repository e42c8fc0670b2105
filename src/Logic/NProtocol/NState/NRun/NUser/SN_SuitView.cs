/*
 * Merges the suit part of a user view. It reads a character number, finds or creates the pending
 * UserView entry for it, and deserializes the suit data into that entry. When OnMergeProgress
 * reports completion for the SuitView step, the join-flow completion event fires and the entry is
 * removed.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Clock;
    using Swift.Infra.Network.Packet;

    internal class SN_SuitView : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_SuitView;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            bool read;

            ulong charNo;
            read = reader.Read(out charNo);
            Swift.Infra.Trace.Assert(primitive == read);

            NConfig.UserView.Info info = null;
            if (false == NConfig.Static.UserView.Tree.TryGetValue(charNo, out info))
            {
                // An entry is created when none is pending, so this packet can be the first piece
                // of a view to arrive.
                info = new NConfig.UserView.Info();
                NConfig.Static.UserView.Tree.Add(charNo, info);
            }

            info.suitView.Deserialize(reader);

            if (NConfig.UserView.OnMergeProgress(info, NConfig.UserView.EProgress.SuitView))
            {
                Logic.NEvent.Static.GameJoin.OnCompleteView(info);
                NConfig.Static.UserView.Tree.Remove(charNo);
            }
        }
    }
}
