/*
 * Handles the reply to a murung lookup by ranking index. Only the Ack header is read; a failed
 * result reports its Error through GameRanking.OnError, and a successful one returns with nothing
 * read and no event.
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
                    class QA_SelectMurungFromIndex : IPacket
                    {
                        public QA_SelectMurungFromIndex()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungFromIndex; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5
                            */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // Success and failure are the only two outcomes here, and only
                                // failure is passed on.
                                if (false == result.Success)
                                {
                                    // The Error value is taken from the Ack before the using block
                                    // disposes it.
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
