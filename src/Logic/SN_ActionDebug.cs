/*
 * Reads an action debug snapshot and forwards it to GameWorld.OnActionDebug. After the UInt32
 * handle come the local time, server time, server tick and server sequence, then a serialized
 * Action. That Action is parsed into a new Action object instead of the agent's own. For the local
 * user, and for NPC or Monster agents, an enter block is then read into a new Actor. An unknown
 * handle raises a warning after the Action has already been read.
 */
using System;
using Swift.Infra;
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
                    class SN_ActionDebug : IPacket
                    {
                        public SN_ActionDebug()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionDebug; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5		
                             uint	Handle	
                             Action		
                             ulong	LocalTime	
                             ushort	ServerTime	
                             int	ServerTimeTick	
                             int	ServerSequence	
                             double	WorldHorizon
                             */
                            UInt32 handle;
                            // Each read sits inside Trace.Assert, so the one call both performs
                            // the read and checks it.
                            Trace.Assert(reader.Read(out handle));

                            UInt64 localTime;
                            Trace.Assert(reader.Read(out localTime));

                            UInt16 serverTime;
                            Trace.Assert(reader.Read(out serverTime));

                            Int32 serverTimeTick;
                            Trace.Assert(reader.Read(out serverTimeTick));

                            Int32 serverSequence;
                            Trace.Assert(reader.Read(out serverSequence));

                            // A fresh Action keeps the snapshot apart from the agent's live
                            // Action, which this handler does not deserialize into.
                            Logic.NFeature.NProperty.Action deserializedAction = new Logic.NFeature.NProperty.Action();
                            deserializedAction.Deserialize(reader);

                            if (handle == Logic.Static.Entity.User.Handle)
                            {
                                // The user branch reads the enter block into a local Actor before
                                // raising the event without an agent argument.
                                Actor actor = new Actor();
                                actor.DeserializeEnter(reader);
                                GameWorld.OnActionDebug(deserializedAction, localTime, serverTime, serverTimeTick, serverSequence);
                            }
                            else
                            {  
                                IAgent zone = NFeature.NAgent.Static.Container.Search(handle);
                                if (null != zone)
                                {
                                    // Only NPC and Monster agents have an enter block read; for
                                    // other types reading stops after the Action.
                                    if (zone.Type == NFeature.NAgent.Type.NPC || zone.Type == NFeature.NAgent.Type.Monster)
                                    {
                                        Actor actor = new Actor();
                                        actor.DeserializeEnter(reader);
                                    }

                                    // Every found agent gets the event, whether or not an enter
                                    // block was read.
                                    GameWorld.OnActionDebug(zone, deserializedAction, localTime, serverTime, serverTimeTick, serverSequence);
                                }
                                else
                                {
                                    Logic.NEvent.Static.Base.OnWarning("World.SN_ActionDebug not exist agent " + handle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
