/*
 * Applies a server shape change to another visible agent. It reads the handle and a type byte, and
 * skips packets about the local user's own handle. The found agent reads the rest of its shape
 * from the same reader, its suit tree is resynced when it has one, and OnChangeShape is raised.
 */
using Logic.NFeature;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.NSystem.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_ChangeShape : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_ChangeShape; } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out uint handle); Trace.Assert(verify, "World.Shape Deserialize Fail");
            verify = reader.Read(out byte type); Trace.Assert(verify, "World.Shape Deserialize Fail");
 
            if (handle == Logic.Static.Entity.User.Handle)
                return;

            IAgent agent = NFeature.NAgent.Static.Container.Search(handle);
 
            // An unknown handle only logs a warning, and the shape bytes are left unread.
            if (agent != null)
            {
                agent.DeserializeShape(reader);
 
                if (agent.Property.Suit != null)
                    NPerform.NLogic.NProcess.Suit.SyncTree(agent.Property.Suit);
 
                GameWorld.OnChangeShape(agent);
            }
            else
                Base.OnWarning("World.SN_ChangeShape not exist agent " + handle);
        }
    }
}
