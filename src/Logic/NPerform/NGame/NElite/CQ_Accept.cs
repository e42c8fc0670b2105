/*
 * Sends an elite accept carrying the local infra index, the world handle and the world frame, then
 * registers an away callback on the shared GameServer. When that server later reports the channel
 * away, the callback forwards to GameElite.OnAcceptAway, so the accept path gets its own away
 * handling.
 */
using Swift.Infra.Network.Packet;
using static Logic.NFeature.GameServer;
using static Logic.NEvent.Static;

namespace Logic.NPerform.NGame.NElite
{
    public class CQ_Accept : ICommand
    {
        private ushort localInfraIndex;
        private uint worldHandle;
        private uint worldFrame;

        public CQ_Accept(ushort localInfraIndex, uint worldHandle, uint worldFrame) 
        {
            this.localInfraIndex = localInfraIndex;
            this.worldHandle = worldHandle;
            this.worldFrame = worldFrame;
        }
        public string Description
        {
            get { return string.Format("NElite.CQ_Accept : "); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_Accept);
            writer.Write(localInfraIndex);
            writer.Write(worldHandle);
            writer.Write(worldFrame);
            Static.Entity.Channel.Post(writer);

            // The callback is installed only after the post, so it is in place for any away notice
            // that follows this request. It holds no state from the command.
            Static.Entity.GameServer.AwayCallback = new AwayCallback();
        }
        
        public static void Send(ushort localInfraIndex, uint worldHandle, uint worldFrame)
        {
            var command = new CQ_Accept(localInfraIndex, worldHandle, worldFrame);
            command.Execute();
        }

        private class AwayCallback : IAwayCallback
        {
            public AwayCallback()
            {

            }

            public void OnChannelAway()
            {
                GameElite.OnAcceptAway();
            }
        }
    }

}
