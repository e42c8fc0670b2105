/*
 * Handles the warp-totem reply. A failed Ack queues UnlockControl on the user's action WaitQueue
 * and returns, and a success falls through to the end with nothing read or raised.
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
                    class SA_WarpTotem : IPacket
                    {
                        public SA_WarpTotem()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_WarpTotem; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    // The unlock is queued, not applied, so it takes effect when
                                    // the WaitQueue is processed.
                                    Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.UnlockControl.Create());
                                    return; // error.
                                }

                                // Nothing to do.
                            }
                        }
                    }
                }
            }
        }
    }
}
