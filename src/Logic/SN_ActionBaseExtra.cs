/*
 * Applies an action update that carries both base and extra parts. The UInt32 handle comes first,
 * then DeserializeBase and DeserializeExtra read from the same reader, in that order, on the
 * target agent's Action. The local user gets the argument-less OnAction, a container agent gets
 * OnAction with itself, and an unknown handle raises a warning.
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
                    class SN_ActionBaseExtra : IPacket
                    {
                        public SN_ActionBaseExtra()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionBaseExtra; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Boolean readRet = false;

                            UInt32 outHandle;
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.SN_ActionBaseExtra Deserialize Fail");

                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                // Base must be read before Extra: both consume the same reader, so
                                // swapping them would hand each method the other's bytes.
                                Logic.Static.Entity.User.Property.Action.DeserializeBase(reader);
                                Logic.Static.Entity.User.Property.Action.DeserializeExtra(reader);
                                GameWorld.OnAction();
                            }
                            else
                            {
                                IAgent zone = NFeature.NAgent.Static.Container.Search(outHandle);
                                if (null != zone)
                                {
                                    // The same order holds for other agents, and the event fires
                                    // only after both parts are read.
                                    zone.Property.Action.DeserializeBase(reader);
                                    zone.Property.Action.DeserializeExtra(reader);
                                    GameWorld.OnAction(zone);
                                }
                                else
                                {
                                    // For an unknown handle neither part is read.
                                    Logic.NEvent.Static.Base.OnWarning("World.SN_ActionBaseExtra not exist agent " + outHandle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
