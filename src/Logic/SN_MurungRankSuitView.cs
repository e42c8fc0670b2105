/*
 * Collects the suit-view half of a top-ranker lookup. After a successful Ack it reads the unique
 * ID and finds or creates the UserView.Info entry for it in the shared Tree. It then reads the
 * display rank and lets the entry's suitView deserialize the equipped list from the reader. When
 * OnMergeProgress reports the entry complete for the SuitView step, OnCompleteTopUserSearchView
 * gets it with the display rank and the entry is removed.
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
                    class SN_MurungRankSuitView : IPacket
                    {
                        public SN_MurungRankSuitView()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.SN_MurungRankSuitView; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             ulong	AgentId	
                             int	DisplayRank	
                             SuitList	EquippedList
                            */
                            const Boolean ret = true;

                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return; // error.
                            }

                            Boolean isRead;
                            UInt64 outUniqueID;
                            isRead = reader.Read(out outUniqueID);
                            Trace.Assert(ret == isRead);

                            // The display rank is read as Int64 and passed to the completion event
                            // as is.
                            Int64 outDisplayRank;

                            Logic.NConfig.UserView.Info info = null;
                            // SN_MurungRankCharView uses the same Tree and key, so whichever of
                            // the two packets comes first creates the entry.
                            if (false == NConfig.Static.UserView.Tree.TryGetValue(outUniqueID, out info))
                            {
                                info = new Logic.NConfig.UserView.Info();
                                NConfig.Static.UserView.Tree.Add(outUniqueID, info);
                            }

                            // The entry lookup sits between reading the ID and the rank, but only
                            // the reads touch the reader, so the order in the packet stays ID,
                            // rank, then the suit list.
                            isRead = reader.Read(out outDisplayRank);
                            Trace.Assert(ret == isRead);

                            info.suitView.Deserialize(reader);

                            if (NConfig.UserView.OnMergeProgress(info, NConfig.UserView.EProgress.SuitView))
                            {
                                GameRanking.OnCompleteTopUserSearchView(info, outDisplayRank);
                                NConfig.Static.UserView.Tree.Remove(outUniqueID);
                            }                         
                        }
                    }
                }
            }
        }
    }
}
