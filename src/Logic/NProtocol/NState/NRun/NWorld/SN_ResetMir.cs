/*
 * Forwards a reset event for a user and a monster to OnResetMir, along with its server time. It is
 * read and resolved exactly as SN_ComebackMir is, and a missing user or monster drops the packet
 * without a warning.
 */
using Logic.NFeature;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.NSystem.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_ResetMir : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_ResetMir; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out ulong time);
            verify = reader.Read(out uint userHandle);
            verify = reader.Read(out uint monsterHandle); Trace.Assert(next == verify, string.Empty);
 
            IAgent user = null;
            // The local user's handle resolves to Entity.User directly instead of through the
            // agent container.
            if (userHandle == Logic.Static.Entity.User.Handle) { user = Logic.Static.Entity.User; }
            else { user = NFeature.NAgent.Static.Container.Search(userHandle); }
 
            IAgent monster = NFeature.NAgent.Static.Container.Search(monsterHandle);
 
            if (user == null || monster == null) return;
 
            GameWorld.OnResetMir(time, user, monster);
        }
    }
}
