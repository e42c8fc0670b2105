/*
 * Applies a server status update to another agent. After the handle, the agent's Battler reads the
 * status block through DeserializeEnter and OnChangeStatus is raised; the local user's own handle
 * is skipped.
 */
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.NSystem.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_ChangeStatus : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_ChangeStatus; } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out uint handle); Trace.Assert(verify, "World.Status Deserialize Fail");
 
            if (handle == Logic.Static.Entity.User.Handle)
                return;
 
            var agent = NFeature.NAgent.Static.Container.Search(handle);
 
            // An unknown handle only logs a warning, and the status bytes stay unread.
            if (agent != null)
            {
                agent.Property.Battler.DeserializeEnter(reader);
                GameWorld.OnChangeStatus(agent);
            }
            else
                Base.OnWarning("World.SN_ChangeStatus not exist agent " + handle);
        }
    }
}
