/*
 * Applies the jump part of an action update. The UInt32 handle comes first; the user's or a
 * container agent's Action.DeserializeJump reads the rest, followed by OnAction without or with
 * the agent. An unknown handle only raises a warning.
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
                    class SN_ActionJump : IPacket
                    {
                        public SN_ActionJump()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionJump; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Boolean readRet = false;

                            UInt32 outHandle;
                            // The handle is the first field, so it is read before the jump data it
                            // routes.
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.Action Deserialize Fail");

                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                // Only DeserializeJump runs here; the combined base-and-jump
                                // packet calls DeserializeBase first.
                                Logic.Static.Entity.User.Property.Action.DeserializeJump(reader);
                                GameWorld.OnAction();
                            }
                            else
                            {
                                // Agents other than the local user are found by handle in the
                                // agent container.
                                IAgent zone = NFeature.NAgent.Static.Container.Search(outHandle);
                                if (null != zone)
                                {
                                    zone.Property.Action.DeserializeJump(reader);
                                    GameWorld.OnAction(zone);
                                }
                                else
                                {
                                    // On a miss the jump data stays unread and no event fires.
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
