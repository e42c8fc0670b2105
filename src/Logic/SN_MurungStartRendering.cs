/*
 * Starts the ranking display. After a successful Ack it reads the current week, the current job
 * type and the list count. It then calls GameRanking.OnSetMurungRankingList with the three values,
 * followed by GameRanking.OnComplete.
 */
using System;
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
                    class SN_MurungStartRendering : IPacket
                    {
                        public SN_MurungStartRendering()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.SN_MurungStartRendering; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             int	CurrentWeek	
                             int	CurrentJobType	
                             int	ListCount	랭킹 리스트의 몇 명 단위 뿌리는지    ex : 50명 / 100명
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // A failed Ack returns before any field is read, and neither event
                                // fires.
                                if (false == result.Success)
                                    return; // error.
                            }

                            Int32 outCurrentWeek;
                            reader.Read(out outCurrentWeek);

                            Int32 outCurrentJobType;
                            reader.Read(out outCurrentJobType);

                            Int32 outNumberOfList;
                            reader.Read(out outNumberOfList);

                            // OnSetMurungRankingList runs before OnComplete, and both run only
                            // after all three values are read.
                            GameRanking.OnSetMurungRankingList(outCurrentWeek, outCurrentJobType, outNumberOfList);

                            GameRanking.OnComplete();
                        }
                    }
                }
            }
        }
    }
}
