/*
 * Collects the character-view half of a top-ranker lookup. After a successful Ack it reads the
 * unique ID, UID and display rank, and builds a View from the rest of the reader. The View is
 * stored on the UserView.Info entry keyed by that unique ID, and the entry is created if needed.
 * When UserView.OnMergeProgress reports the entry complete,
 * GameRanking.OnCompleteTopUserSearchView gets it with the UID and the entry is removed from the
 * Tree.
 */
using System;
using Swift.Infra;
using static Logic.NEvent.Static;

namespace Logic
{
    namespace NProtocol
    {
        namespace NState
        {
            namespace NRun
            {
                namespace NWeeklyRanking
                {
                    class SN_MurungRankCharView : IPacket
                    {
                        public SN_MurungRankCharView()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.SN_MurungRankCharView; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             ulong	AgentId	
                             Int64	UID	
                             int	DisplayRank	
                             ViewData	View	
                            */
                            const Boolean ret = true;

                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return;
                            }

                            Boolean succ;
                            UInt64 outUniqueID;
                            succ = reader.Read(out outUniqueID);
                            Trace.Assert(ret == succ);

                            Int64 outUID;
                            succ = reader.Read(out outUID);
                            Trace.Assert(ret == succ);

                            Int32 outDisplayRank;
                            succ = reader.Read(out outDisplayRank);
                            Trace.Assert(ret == succ);

                            NFeature.View outViewData;
                            // The View reads its own data from the reader; UInt32.MinValue, which
                            // is 0, is passed as its second argument.
                            outViewData = new NFeature.View(outUniqueID, UInt32.MinValue, reader);

                            Logic.NConfig.UserView.Info info = null;
                            // The entry may already exist, since SN_MurungRankSuitView adds to the
                            // same Tree under the same key.
                            if (false == NConfig.Static.UserView.Tree.TryGetValue(outUniqueID, out info))
                            {
                                info = new Logic.NConfig.UserView.Info();
                                NConfig.Static.UserView.Tree.Add(outUniqueID, info);
                            }
                                    
                            info.view = outViewData;

                            // Completion is decided by OnMergeProgress for the CharView step;
                            // until it returns true, the entry stays in the Tree.
                            if (NConfig.UserView.OnMergeProgress(info, NConfig.UserView.EProgress.CharView))
                            {
                                GameRanking.OnCompleteTopUserSearchView(info, outUID);
                                // Removing the entry after the event lets a later lookup for the
                                // same ID start from a new Info.
                                NConfig.Static.UserView.Tree.Remove(outUniqueID);
                            }
                        }
                    }
                }
            }
        }
    }
}
