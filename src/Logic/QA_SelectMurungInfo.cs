/*
 * Loads the user's own murung ranking summary into the shared WeeklyRanking cache. After a
 * successful Ack it reads three groups of fields in a fixed order (best record, current week and
 * last week), asserting each read. The best group becomes MyBestRankingInfo and the other two
 * become MyWeeklyRankInfo objects, each replacing the cache's previous object.
 * GameRanking.OnSetMurungMyInfo fires only after all three are in place; a failed Ack goes to
 * OnError and the cache is left as it was.
 */
using System;
using Swift.Infra;
using static Logic.NEvent.Static;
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
                    class QA_SelectMurungInfo : IPacket
                    {
                        public QA_SelectMurungInfo()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungInfo; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5
                             */
                            const Boolean ret = true;

                            // A failed Ack returns before any field is read; every Read after it
                            // returns true when the field was read, and each result is asserted
                            // against the ret constant.
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    GameRanking.OnError(result.Error);
                                    return;
                                }
                            }

                            // The order is fixed by the packet: grade, weekly flag, week and date
                            // for the best record; then weekly flag, score, grade, cumulative
                            // score, server time, tick and week for the current week; then the
                            // same seven plus a type for last week. Moving or dropping a read
                            // shifts every field after it.
                            Boolean isRead;
                            Int32 outBestGrade;
                            isRead = reader.Read(out outBestGrade);
                            Trace.Assert(ret == isRead);

                            Boolean outBestWeekly;
                            isRead = reader.Read(out outBestWeekly);
                            Trace.Assert(ret == isRead);

                            Int32 outBestWeek;
                            isRead = reader.Read(out outBestWeek);
                            Trace.Assert(ret == isRead);

                            System.DateTime outBestDate;
                            isRead = reader.Read(out outBestDate);
                            Trace.Assert(ret == isRead);

                            Boolean outNowWeekly;
                            isRead = reader.Read(out outNowWeekly);
                            Trace.Assert(ret == isRead);

                            Int64 outNowScore;
                            isRead = reader.Read(out outNowScore);
                            Trace.Assert(ret == isRead);

                            Int32 outNowGrade;
                            isRead = reader.Read(out outNowGrade);
                            Trace.Assert(ret == isRead);

                            Int64 outNowCumulative_score;
                            isRead = reader.Read(out outNowCumulative_score);
                            Trace.Assert(ret == isRead);

                            Int64 outNowServerTime;
                            isRead = reader.Read(out outNowServerTime);
                            Trace.Assert(ret == isRead);

                            Int32 outNowServerTimeTick;
                            isRead = reader.Read(out outNowServerTimeTick);
                            Trace.Assert(ret == isRead);

                            Int32 outNowWeek;
                            isRead = reader.Read(out outNowWeek);
                            Trace.Assert(ret == isRead);

                            Boolean outLastWeekly;
                            isRead = reader.Read(out outLastWeekly);
                            Trace.Assert(ret == isRead);

                            Int64 outLastScore = 0;
                            isRead = reader.Read(out outLastScore);
                            Trace.Assert(ret == isRead);

                            Int32 outLastGrade = 0;
                            isRead = reader.Read(out outLastGrade);
                            Trace.Assert(ret == isRead);

                            Int64 outLastCumulative_score;
                            isRead = reader.Read(out outLastCumulative_score);
                            Trace.Assert(ret == isRead);

                            Int64 outLastServerTime;
                            isRead = reader.Read(out outLastServerTime);
                            Trace.Assert(ret == isRead);

                            Int32 outLastServerTimeTick;
                            isRead = reader.Read(out outLastServerTimeTick);
                            Trace.Assert(ret == isRead);

                            Int32 outLastWeek;
                            isRead = reader.Read(out outLastWeek);
                            Trace.Assert(ret == isRead);

                            Int32 outLastType;
                            isRead = reader.Read(out outLastType);
                            Trace.Assert(ret == isRead);

                            // The same GetRanking call is used by the reward and rank-list
                            // handlers to reach the cache.
                            WeeklyRanking cache = WeeklyRanking.GetRanking();
                            if (null != cache.myBestRankingInfo)
                                cache.myBestRankingInfo = null;

                            // MyBestRankingInfo is built from the best weekly flag, week and date.
                            cache.myBestRankingInfo = new WeeklyRanking.MyBestRankingInfo(outBestWeekly, outBestWeek, outBestDate);

                            if (null != cache.myCurrentWeeklyRankInfo)
                                cache.myCurrentWeeklyRankInfo = null;

                            // Arguments follow the constructor, not the read order: server time,
                            // then week, then tick, though the packet carries tick before week.
                            // The current week passes 0 where last week passes outLastType.
                            cache.myCurrentWeeklyRankInfo = new WeeklyRanking.MyWeeklyRankInfo(outNowWeekly, outNowScore, outNowGrade, outNowCumulative_score, outNowServerTime, outNowWeek, outNowServerTimeTick, 0);

                            if (null != cache.myLastWeekRankInfo)
                                cache.myLastWeekRankInfo = null;

                            // The last-week object is the only one of the two built with a type
                            // taken from the packet.
                            cache.myLastWeekRankInfo = new WeeklyRanking.MyWeeklyRankInfo(outLastWeekly, outLastScore, outLastGrade, outLastCumulative_score, outLastServerTime, outLastWeek, outLastServerTimeTick, outLastType);

                            // The event fires once all three objects are set, so a listener
                            // reading the cache sees one consistent set from this packet.
                            GameRanking.OnSetMurungMyInfo();
                        }
                    }
                }
            }
        }
    }
}
