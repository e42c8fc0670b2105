/*
 * Handles the pick-stuff reply with an empty Execute. Nothing is read from the reader, not even
 * the Ack header, and no state or event changes.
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
                    class SA_PickStuff : IPacket
                    {
                        public SA_PickStuff()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_PickStuff; }
                        }

                        /// <summary>
                        /// Anything the packet carries is left unread in the reader.
                        /// </summary>
                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                        }
                    }
                }
            }
        }
    }
}
