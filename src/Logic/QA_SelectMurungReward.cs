/*
 * Handles the murung reward query. After a successful Ack it reads grade, rank, score, percent and
 * the receive flag. It then hands the rest of the reader to WeeklyRanking.DeserializeMurungReward
 * along with that flag, and raises GameRanking.OnSetMurungReward with the five values. A failed
 * Ack goes to GameRanking.OnError instead and nothing else is read.
 */
using System;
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
                    class QA_SelectMurungReward : IPacket
                    {
                        public QA_SelectMurungReward()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungReward; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             int	Grade	랭킹 등급
                             int	Rank	랭킹 값
                             Int64	Score	점수
                             int	Percent	상위 퍼센트
                             bool	Receive	true : 받을수있다, false : 받을수없다
                             RewardList	Reward	
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    GameRanking.OnError(result.Error);
                                    return;
                                }
                            }

                            // The five scalars come before the reward list in the packet, so they
                            // are read first and in exactly this order.
                            Boolean ret;

                            Int32 outGrade;
                            ret = reader.Read(out outGrade);

                            Int32 outRank;
                            ret = reader.Read(out outRank);

                            Int64 outScore;
                            ret = reader.Read(out outScore);

                            Int32 outPercent;
                            ret = reader.Read(out outPercent);

                            Boolean outReceive;
                            ret = reader.Read(out outReceive);

                            WeeklyRanking cache = WeeklyRanking.GetRanking();

                            // The reward list is read from the same reader, so this call must
                            // follow the Receive read; the flag is passed in as well.
                            cache.DeserializeMurungReward(reader, outReceive);

                            // The event's argument order is grade, rank, receive, percent, score,
                            // not the read order; for example rank 12 at percent 3 goes in as the
                            // second and fourth arguments.
                            GameRanking.OnSetMurungReward(outGrade, outRank, outReceive, outPercent, outScore);
                        }
                    }
                }
            }
        }
    }
}
