/*
 * Applies a full action update from the server to whichever agent it names. The packet has no Ack:
 * it starts with a UInt32 handle, and the rest is parsed by the target's Action.Deserialize. The
 * local user is matched by handle first, any other handle is searched in the agent container, and
 * an unknown handle only raises a warning.
 */
using System;
using static Logic.NSystem.Static;
using Logic.NFeature;
using Logic.NFeature.NAgent;
using Logic.NFeature.NProperty;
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
                    class SN_Action : IPacket
                    {
                        public SN_Action()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_Action; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             uint	Handle	
                             ulong	Action	
                             ushort	State	
                             int	RestTime	
                             */
                            Boolean readRet = false;

                            UInt32 outHandle;
                            // The handle must be read before any action data, because it picks
                            // whose Action parses the rest.
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.Action Deserialize Fail");

                            // The local user is checked before the container, so its update never
                            // goes through Search and raises the argument-less OnAction.
                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                Logic.Static.Entity.User.Property.Action.Deserialize(reader);
                                GameWorld.OnAction();
                            }
                            else
                            {
                                IAgent zone = NFeature.NAgent.Static.Container.Search(outHandle);
                                if (null != zone)
                                {
                                    zone.Property.Action.Deserialize(reader);
                                    GameWorld.OnAction(zone);
                                }
                                else
                                {
                                    // With no agent found, the action bytes stay unread and no
                                    // OnAction fires.
                                    Logic.NEvent.Static.Base.OnWarning("World.SN_Action not exist agent " + outHandle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
