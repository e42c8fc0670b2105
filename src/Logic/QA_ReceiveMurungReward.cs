/*
 * Handles the reply to a murung reward claim. After a successful Ack it reads the ranking Target
 * index and then the result bool, and calls GameRanking.OnAcceptMurungReward, which takes no
 * arguments, as the last step.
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
                    class QA_ReceiveMurungReward : IPacket
                    {
                        public QA_ReceiveMurungReward()
                        { }

                        public UInt32 Code
                        {
                            // The code is returned as a literal, not through the NProtocol.NCode
                            // table the other handlers use.
                            get
                            { return 268637447; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             Target	int	Target : 랭킹 array index
                             bool	Result	true : 성공, false : 실패
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return;
                            }

                            Boolean ret;
                            Int32 outTarget;
                            // Target precedes the bool in the packet, so it has to be read first
                            // even though only the bool decides what happens next.
                            ret = reader.Read(out outTarget);

                            Boolean outRet;
                            ret = reader.Read(out outRet);

                            // The event fires only when outRet is true, so a false result is not
                            // shown as an accepted claim.
                            if (false == outRet)
                                return;
                            GameRanking.OnAcceptMurungReward();
                        }
                    }
                }
            }
        }
    }
}
