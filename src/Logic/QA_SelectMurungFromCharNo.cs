/*
 * Handles the reply to a murung lookup by character number. Only the Ack is read: a failure passes
 * its Error value to GameRanking.OnError, and a success ends the handler with no further reads and
 * no event.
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
                    class QA_SelectMurungFromCharNo : IPacket
                    {
                        public QA_SelectMurungFromCharNo()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungFromCharNo; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // The Ack header is the whole payload this handler reads.
                                if (false == result.Success)
                                {
                                    // OnError is called inside the using block, while the Ack
                                    // still holds the Error value it read.
                                    GameRanking.OnError(result.Error);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
