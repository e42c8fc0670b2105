/*
 * Handles the revive reply: a failed Ack returns quietly, and a successful one raises
 * GameWorld.OnRevive with no arguments and no further reads.
 */
using System;
using Swift.Infra;
using static Logic.NEvent.Static;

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
                    class SA_Revive : IPacket
                    {
                        public SA_Revive()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_Revive; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return; // error.

                                // The event fires inside the using block, so the Ack is disposed
                                // only after the listeners have returned.
                                GameWorld.OnRevive();
                            }
                        }
                    }
                }
            }
        }
    }
}
