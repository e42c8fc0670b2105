/*
 * Reports that a stuff agent was picked up by raising OnPickStuff for it. Nothing happens if the
 * handle is unknown or GameWorld is not set, and the agent is not removed from the container here.
 */
using Logic.NFeature;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_PickStuff : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_PickStuff; } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out uint handle);

            IAgent stuff;
            stuff = NFeature.NAgent.Static.Container.Search(handle);
            if (stuff == null)
                return;

            if (GameWorld == null)
                return;

            GameWorld.OnPickStuff(stuff);
            return;
        }
    }
}
