/*
 * Removes every listed agent that has left view; the packet is a run of handles read until the
 * reader has no more.
 */
using System.Collections.Generic;
using Logic.NFeature;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_Leave : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_Leave; } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out uint handle);
 
            List<IAgent> leave = new List<IAgent>();
 
            // Each known handle is removed from the container at once, but OnLeave runs only after
            // the whole list is read, so handlers see every leaving agent already gone. Unknown
            // handles log a warning and are skipped.
            while (verify)
            {
                var agent = NFeature.NAgent.Static.Container.Search(handle);
 
                if (agent == null)
                {
                    Base.OnWarning("World.SN_Leave not exist agent " + handle);
                    verify = reader.Read(out handle);
                    continue;
                }
 
                NFeature.NAgent.Static.Container.Remove(handle);
                leave.Add(agent);
 
                verify = reader.Read(out handle);
            }
 
            for (int i = 0; i < leave.Count; ++i)
                GameWorld.OnLeave(leave[i]);
        }
    }
}
