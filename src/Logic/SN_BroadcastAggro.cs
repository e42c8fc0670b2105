/*
 * Forwards an aggro broadcast. It reads a UInt32 handle, looks it up in the agent container and
 * passes the agent to GameWorld.OnBroadcastAggro. An unknown handle returns silently, with no
 * warning.
 */
using System;
using static Logic.NSystem.Static;
using Logic.NFeature;
using Logic.NFeature.NAgent;
using Logic.NFeature.NProperty;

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
                    class SN_BroadcastAggro : IPacket
                    {
                        public SN_BroadcastAggro()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_BroadcastAggro; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Boolean readRet = false;

                            UInt32 outHandle;
                            readRet = reader.Read(out outHandle);
                            Trace.Assert(readRet, "World.SN_BroadcastAggro Deserialize Fail");

                            // The local user is not checked separately here; only the container is
                            // searched.
                            IAgent agent = Logic.NFeature.NAgent.Static.Container.Search(outHandle);
                            if (null == agent)
                                return;

                            // The agent is expected to be a Monster; the assert reports any other
                            // type.
                            Trace.Assert(agent is Monster, "World.SN_BroadcastAggro AgentType is not monster");

                            Logic.NEvent.Static.GameWorld.OnBroadcastAggro(agent);
                        }
                    }
                }
            }
        }
    }
}
