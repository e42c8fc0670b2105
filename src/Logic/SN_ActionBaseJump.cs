/*
 * Applies an action update that holds base and jump parts. After the UInt32 handle,
 * DeserializeBase and then DeserializeJump read from the same reader into the target agent's
 * Action. The local user gets the argument-less OnAction, a container agent gets OnAction with
 * itself, and an unknown handle only raises a warning.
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
                    class SN_ActionBaseJump : IPacket
                    {
                        public SN_ActionBaseJump()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionBaseJump; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Boolean readRet = false;

                            UInt32 outHandle;
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.SN_ActionBaseJump Deserialize Fail");

                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                // The base part precedes the jump part in the packet, so the two
                                // calls must keep this order to read their own bytes.
                                Logic.Static.Entity.User.Property.Action.DeserializeBase(reader);
                                Logic.Static.Entity.User.Property.Action.DeserializeJump(reader);
                                GameWorld.OnAction();
                            }
                            else
                            {
                                IAgent zone = NFeature.NAgent.Static.Container.Search(outHandle);
                                if (null != zone)
                                {
                                    zone.Property.Action.DeserializeBase(reader);
                                    zone.Property.Action.DeserializeJump(reader);
                                    // The event is raised only after both parts have been read
                                    // into the agent's Action.
                                    GameWorld.OnAction(zone);
                                }
                                else
                                {
                                    // For an unknown handle neither part is read and no event
                                    // fires.
                                    Logic.NEvent.Static.Base.OnWarning("World.SN_ActionBaseJump not exist agent " + outHandle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
