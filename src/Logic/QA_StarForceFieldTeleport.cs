/*
 * Handles a star-force field teleport reply. Only a failed Ack has an effect: a SkillUnlock action
 * is queued on the user's action WaitQueue. A successful Ack reads nothing more and raises
 * nothing.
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
                    class QA_StarForceFieldTeleport : IPacket
                    {
                        public QA_StarForceFieldTeleport()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.QA_StarForceFieldTeleport; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack retValue = new Code.Ack(reader))
                            {
                                if (false == retValue.Success)
                                {
                                    // The unlock is queued rather than applied at once, so it runs
                                    // when the action queue is processed, after whatever actions
                                    // are already waiting.
                                    Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.SkillUnlock.Create());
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
