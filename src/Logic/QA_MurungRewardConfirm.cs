/*
 * Forwards the result of a murung reward confirmation. A failed Ack returns without an event;
 * otherwise one bool is read and passed to GameRanking.OnIsAccpetMurungReward, so listeners get
 * both the true and the false outcome.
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
                    class QA_MurungRewardConfirm : IPacket
                    {
                        public QA_MurungRewardConfirm()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_MurungRewardConfirm; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             bool	Result	true : 획득 성공, false : 실패
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // The Ack only checks the header and is disposed before the bool
                                // is read; the Read below continues from where the header ended.
                                if (false == result.Success)
                                    return;
                            }

                            Boolean ret;
                            Boolean outRet;
                            // The bool is the only payload field after the header, and it goes to
                            // the event exactly as read.
                            ret = reader.Read(out outRet);
                            GameRanking.OnIsAccpetMurungReward(outRet);
                        }
                    }
                }
            }
        }
    }
}
