/*
 * Last step of an agent's entry: it takes the temp agent built by SN_EnterShape and reads its
 * action state. Unless the agent is the player's own servant or effect view, it is inserted into
 * the agent container and OnEnter is raised.
 */
using Logic.NFeature.NAgent;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_EnterAction : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_EnterAction; } }
 
        public void Execute(Reader reader)
        {
            var agent = NFeature.NAgent.Static.Container.ReleaseTempAgent();
            agent.DeserializeAction(reader);

            if (NGameObject.NConfig.Static.Instance.Device.IsMyServantView(agent))
                return;

            if (NGameObject.NConfig.Static.Instance.Device.IsMyEffectView(agent, null))
                return;
            
            NFeature.NAgent.Static.Container.Insert(agent);
            GameWorld.OnEnter(agent);
        }
    }
}
