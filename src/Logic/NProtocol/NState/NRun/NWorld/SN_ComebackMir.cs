/*
 * Forwards a comeback event for a user and a monster to OnComebackMir, along with the server time
 * it carries. Both handles must resolve to live agents, or the packet is dropped without a
 * warning.
 */
using Logic.NFeature;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.NSystem.Static;
using static Logic.Static;
 
namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_ComebackMir : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_ComebackMir; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out ulong time);
            verify = reader.Read(out uint userHandle);
            verify = reader.Read(out uint monsterHandle); Trace.Assert(next == verify, string.Empty);
 
            IAgent user = null;
            // The local user is taken directly from Entity.User instead of being searched for in
            // the agent container.
            if (userHandle == Logic.Static.Entity.User.Handle) { user = Logic.Static.Entity.User; }
            else { user = NFeature.NAgent.Static.Container.Search(userHandle); }
 
            IAgent monster = NFeature.NAgent.Static.Container.Search(monsterHandle);
 
            if (user == null || monster == null) return;
 
            GameWorld.OnComebackMir(time, user, monster);
        }
    }
}
