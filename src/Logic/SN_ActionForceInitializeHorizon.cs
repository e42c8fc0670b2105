/*
 * Queues a forced horizon reset on an agent. It reads the handle, local time, server time, server
 * tick and a ready-to-arrive flag, and resolves the handle to the local user or a container agent.
 * It raises OnAction for that agent, then enqueues on its WaitQueue a ForceInitializeHorizon
 * action built from the four values. An unknown handle gets a warning and nothing is queued.
 */
using System;
using static Logic.NSystem.Static;
using Logic.NFeature;
using Logic.NFeature.NAgent;
using Logic.NFeature.NProperty;
using static Logic.NEvent.Static;
using Logic.NFeature.NProperty.NAction;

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
                    class SN_ActionForceInitializeHorizon : IPacket
                    {
                        public SN_ActionForceInitializeHorizon()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ActionForceInitializeHorizon; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Boolean readRet = false;

                            UInt32 outHandle;
                            readRet = reader.Read(out outHandle);

                            UInt64 outLocalTime;
                            readRet = reader.Read(out outLocalTime);

                            UInt16 outServerTime;
                            readRet = reader.Read(out outServerTime);

                            Int32 outServerTimeTick;
                            readRet = reader.Read(out outServerTimeTick);

                            Boolean outReadyToArrive;
                            readRet = reader.Read(out outReadyToArrive);

                            // readRet is overwritten by each read, so this single assert covers
                            // the last read, the ready flag.
                            Trace.Assert(readRet, "World.ActionForceInitializeHorizon Deserialize Fail");

                            // agent starts as null so that the shared check below handles a
                            // container miss; the user branch always sets it.
                            IAgent agent = null;
                            if (outHandle == Logic.Static.Entity.User.Handle)
                            {
                                agent = Logic.Static.Entity.User;
                                // OnAction is raised before the action is enqueued, so listeners
                                // run ahead of the queued reset.
                                GameWorld.OnAction();
                            }
                            else
                            {
                                agent = NFeature.NAgent.Static.Container.Search(outHandle);

                                if (null != agent)
                                {
                                    GameWorld.OnAction(agent);
                                }
                            }

                            if (null == agent)
                            {
                                Logic.NEvent.Static.Base.OnWarning("World.SN_ActionForceChange not exist agent " + outHandle);
                                return;
                            }
                            else
                            {
                                // Create takes server time before local time, the reverse of the
                                // read order; reads of local 500 and server 3 are passed as (3,
                                // 500, tick, ready).
                                agent.Property.Action.WaitQueue.Enqueue(ForceInitializeHorizon.Create(outServerTime, outLocalTime, outServerTimeTick, outReadyToArrive));
                            }
                        }
                    }
                }
            }
        }
    }
}
