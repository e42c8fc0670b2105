/*
 * Applies the base part of an action update. After the UInt32 handle, DeserializeBase on the
 * target's Action reads the rest. The local user gets the argument-less GameWorld.OnAction, a
 * container agent gets OnAction with itself, and an unknown handle produces a warning.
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
                    class SN_ActionBase : IPacket
                    {
                        public SN_ActionBase()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionBase; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Boolean readRet = false;

                            UInt32 outHandle;
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.Action Deserialize Fail");

                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                // Only DeserializeBase is called here; the Extra and Jump readers
                                // used by the neighbouring packets are not.
                                Logic.Static.Entity.User.Property.Action.DeserializeBase(reader);
                                GameWorld.OnAction();
                            }
                            else 
                            {
                                // Agents other than the user are found by handle in
                                // NFeature.NAgent.Static.Container; null means no such agent is
                                // known.
                                IAgent zone = NFeature.NAgent.Static.Container.Search(outHandle);
                                if (null != zone)
                                {
                                    zone.Property.Action.DeserializeBase(reader);
                                    GameWorld.OnAction(zone);
                                }
                                else
                                {
                                    // On a miss the base data is left in the reader and no
                                    // OnAction fires.
                                    Logic.NEvent.Static.Base.OnWarning("World.SN_ActionBase not exist agent " + outHandle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
