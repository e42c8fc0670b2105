/*
 * Handles the transfer reply. A failed Ack queues a SkillUnlock action on the user's WaitQueue; a
 * successful one raises GameWorld.OnTransfer. Nothing beyond the Ack is read in either case.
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
                namespace NWorld
                {
                    class SA_Transfer : IPacket
                    {
                        public SA_Transfer()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_Transfer; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    // On failure OnTransfer is not raised; the queued SkillUnlock
                                    // is the only effect.
                                    Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.SkillUnlock.Create());
                                    return; // error.
                                }

                                GameWorld.OnTransfer();
                            }
                        }
                    }
                }
            }
        }
    }
}
