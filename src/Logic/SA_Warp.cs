/*
 * Handles the warp reply. On a failed Ack an UnlockControl action is queued on the user's action
 * WaitQueue, while a successful Ack has no effect here.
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
                    class SA_Warp : IPacket
                    {
                        public SA_Warp()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_Warp; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    // This queues UnlockControl, not the SkillUnlock that the
                                    // teleport and transfer failure paths queue.
                                    Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.UnlockControl.Create());
                                    return; // error.
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
