/*
 * Handles the reply to a murung lookup by type. The handler reads just the Ack: on failure its
 * Error goes to GameRanking.OnError, and on success the method ends with no further reads and no
 * event.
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
                    class QA_SelectMurungFromType : IPacket
                    {
                        public QA_SelectMurungFromType()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungFromType; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5
                             */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // Nothing in the packet past the Ack header is read, whatever the
                                // outcome.
                                if (false == result.Success)
                                {
                                    // The error is reported inside the using block, so the Ack has
                                    // not yet been disposed when OnError reads it.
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
