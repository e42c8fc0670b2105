/*
 * Middle step of an agent's entry: the temp agent captured by SN_EnterShape reads its status block
 * here, and any exception is reported through Trace instead of propagating.
 */
using System;
using Swift.Infra;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_EnterStatus : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_EnterStatus; } }

        public void Execute(Reader reader)
        {
            var agent = NFeature.NAgent.Static.Container.GetTempAgent();
            try
            {
                agent.DeserializeStatus(reader);
            }
            catch (Exception e)
            {
                // A null temp agent is noted as a breadcrumb before the exception is reported.
                if (agent == null)
                    Trace.Breadcrumb("agent is null");

                Trace.Exception(e);
            }
        }
    }
}
