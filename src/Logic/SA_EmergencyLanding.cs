/*
 * Turns an emergency-landing reply into a queued action. After a successful Ack it reads the unit
 * portal ID, the repulse power and the Belt and Lift flags. It then enqueues an EmergencyLanding
 * action built from them on the user's action WaitQueue. A failed Ack returns with nothing read or
 * queued.
 */
using System;
using Swift.Infra;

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
                    class SA_EmergencyLanding : IPacket
                    {
                        public SA_EmergencyLanding()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_EmergencyLanding; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            const Boolean ret = true;

                            /*
                            Result	
                            5		
                            ushort	UnitPortalID	유닛 포탈 ID
                            int	RepulsePower	천공 발판 파워
                            bool	Belt	컨베이어 위인가
                            bool	Lift	냉매기 위인가
                            */
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return; // error.

                                // The four fields follow the Ack in this order: UInt16 portal ID,
                                // Int32 power, then the two bools.
                                Boolean isRead;
                                UInt16 outUnitPortalID;
                                isRead = reader.Read(out outUnitPortalID);

                                Int32 outRepulsePower;
                                isRead = reader.Read(out outRepulsePower);

                                Boolean outBelt;
                                isRead = reader.Read(out outBelt);

                                Boolean outLift;
                                isRead = reader.Read(out outLift);
                                // Each Read overwrites isRead, so this assert covers the Lift
                                // read.
                                Trace.Assert(ret == isRead);

                                // Queuing defers the landing to action processing; the arguments
                                // go in the same order they were read.
                                Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.EmergencyLanding.Create(outUnitPortalID, outRepulsePower, outBelt, outLift));
                            }
                        }
                    }
                }
            }
        }
    }
}
