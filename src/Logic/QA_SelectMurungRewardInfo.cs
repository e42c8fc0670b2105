/*
 * Fills the WeeklyRanking cache with the murung reward table. A failed Ack goes to
 * GameRanking.OnError with nothing else read. On success the rest of the reader is handed to
 * DeserializeMurungRewardInfo, and then OnSetMurungRewardInfo fires.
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
                    class QA_SelectMurungRewardInfo : IPacket
                    {
                        public QA_SelectMurungRewardInfo()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungRewardInfo; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             List<MurungReward>	MurungRewardList	
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    GameRanking.OnError(result.Error);
                                    return;
                                }
                            }

                            WeeklyRanking cache = WeeklyRanking.GetRanking();
                            // The handler reads nothing after the Ack itself; the whole reward
                            // list is parsed by the cache method.
                            cache.DeserializeMurungRewardInfo(reader);
                            // The event fires only after deserialization has returned, so
                            // listeners see the new list.
                            GameRanking.OnSetMurungRewardInfo();
                        }
                    }
                }
            }
        }
    }
}
