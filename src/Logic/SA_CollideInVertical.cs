/*
 * Consumes the reply to a vertical collision report by reading the Ack. A failed result returns
 * early and a successful one does nothing more, so no state changes either way.
 */
using System;

namespace Logic
{
    namespace NProtocol
    {
        namespace NState
        {
            namespace NRun
            {
                namespace NWorld
                {
                    class SA_CollideInVertical : IPacket
                    {
                        public SA_CollideInVertical()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_CollideInVertical; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // The early return and the fall-through end identically; the
                                // branch only matters once code is added after it.
                                if (false == result.Success)
                                    return; // error.

                                // Nothing to do.
                            }
                        }
                    }
                }
            }
        }
    }
}
