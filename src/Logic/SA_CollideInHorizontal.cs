/*
 * Consumes the reply to a horizontal collision report. The Ack is read and disposed, and neither
 * success nor failure changes any state or raises an event.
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
                    class SA_CollideInHorizontal : IPacket
                    {
                        public SA_CollideInHorizontal()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_CollideInHorizontal; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                // Failure returns early, but nothing follows in the block, so both
                                // outcomes end the same way.
                                if (false == result.Success)
                                    return; // error.
                            }
                        }
                    }
                }
            }
        }
    }
}
