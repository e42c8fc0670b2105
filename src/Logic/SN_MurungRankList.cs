/*
 * Appends murung ranking rows to the WeeklyRanking cache. After a successful Ack it reads the
 * current week, a job type and a row count, then reads that many fixed-layout rows. A row becomes
 * a WeeklyRanking.Data in cache.DummyList only when the packet's job type equals the cache's
 * current job type; otherwise rows are read and dropped. No event is raised here.
 */
using System;
using Swift.Infra;
using Logic.NFeature.NProperty;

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
                    class SN_MurungRankList : IPacket
                    {
                        public SN_MurungRankList()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.SN_MurungRankList; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             int	CurrentWeek	
                             int	CurrentJobType	
                             int	ListCount	
                             List<MurungRank>	MurungRanklist	
                            */
                            const Boolean ret = true;

                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return; // error.
                            }

                            Boolean isRead;
                            Int32 outCurrentWeek;
                            isRead = reader.Read(out outCurrentWeek);
                            Trace.Assert(ret == isRead);

                            Int32 outBestJobType;
                            isRead = reader.Read(out outBestJobType);
                            Trace.Assert(ret == isRead);

                            // The count sets the loop bound; a count of 0 or below reads no rows.
                            Int32 outNumberOfList;
                            isRead = reader.Read(out outNumberOfList);
                            Trace.Assert(ret == isRead);

                            // Row fields are declared once and reused each iteration, and every
                            // row is read in full into them.
                            UInt64 outUniqueID;
                            Int64 outUID;
                            String outName;
                            Int32 outLevel;
                            Int32 outUnusedValue;
                            String outUnusedText;
                            Int64 outScore;
                            Int32 outJobParam;

                            WeeklyRanking cache = WeeklyRanking.GetRanking();
                            // The state is fetched once, before the loop, so its CurrentJobType is
                            // the same for every row.
                            WeeklyRanking.RankingState info = cache.GetRankingState();

                            // All eight fields of a row are read even when the row is skipped, so
                            // the next row starts at the right place.
                            for (Int32 iRank = 0; iRank < outNumberOfList; iRank++)
                            {
                                isRead = reader.Read(out outUniqueID);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outUID);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outName);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outLevel);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outUnusedValue);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outUnusedText);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outScore);
                                Trace.Assert(ret == isRead);

                                isRead = reader.Read(out outJobParam);
                                Trace.Assert(ret == isRead);

                                // Neither side of this comparison changes inside the loop, so a
                                // packet of 50 rows adds all 50 or none.
                                if (info.CurrentJobType == outBestJobType )
                                {
                                    // Data's argument order differs from the row order: UID comes
                                    // first and the unique ID fourth.
                                    WeeklyRanking.Data data = new WeeklyRanking.Data(outUID, outName, outLevel, outUniqueID, outScore, outJobParam);
                                    // Rows are appended; nothing here clears DummyList before
                                    // adding.
                                    cache.DummyList.Add(data);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
