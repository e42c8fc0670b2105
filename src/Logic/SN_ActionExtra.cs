/*
 * Applies the extra part of an action update, which per the layout carries a destination position
 * and request and response times. After the UInt32 handle, the target's Action.DeserializeExtra
 * reads the rest. The local user gets the argument-less OnAction, a container agent gets OnAction
 * with itself, and an unknown handle only raises a warning.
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
                    class SN_ActionExtra : IPacket
                    {
                        public SN_ActionExtra()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionExtra; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             uint	Handle	
                             Position	Destination	
                             double	RequestTime	
                             double	ResponseTime	
                            */
                            Boolean readRet = false;

                            UInt32 outHandle;
                            // The handle is read before anything else, since it decides which
                            // Action parses the extra data.
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.SN_ActionExtra Deserialize Fail");

                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                // Only DeserializeExtra runs on this path, unlike the combined
                                // base-and-extra packet.
                                Logic.Static.Entity.User.Property.Action.DeserializeExtra(reader);
                                GameWorld.OnAction();
                            }
                            else
                            {
                                // Any handle other than the user's is looked up in the agent
                                // container.
                                IAgent zone = NFeature.NAgent.Static.Container.Search(outHandle);
                                if (null != zone)
                                {
                                    zone.Property.Action.DeserializeExtra(reader);
                                    GameWorld.OnAction(zone);
                                }
                                else
                                {
                                    // On a miss nothing more is read and no event fires.
                                    Logic.NEvent.Static.Base.OnWarning("World.SN_ActionExtra not exist agent " + outHandle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
