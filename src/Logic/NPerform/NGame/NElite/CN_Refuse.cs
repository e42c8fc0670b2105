/*
 * Posts an elite refusal. Execute writes infraIndex and then worldHandle, in that order, and posts
 * the packet on the shared channel. Unlike CQ_Accept, it installs no away callback, so nothing
 * else happens locally after the post.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CN_Refuse : ICommand
    {
        private ushort infraIndex;
        private uint worldHandle;
        
        public CN_Refuse(ushort infraIndex, uint worldHandle) 
        {
            this.infraIndex = infraIndex;
            this.worldHandle = worldHandle;
        }

        public string Description
        {
            get { return string.Format("NElite.CN_Refuse : {0} / {1}", infraIndex, worldHandle); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CN_Refuse);
            writer.Write(infraIndex);
            writer.Write(worldHandle);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(ushort infraIndex, uint worldHandle)
        {
            var command = new CN_Refuse(infraIndex, worldHandle);
            command.Execute();
        }
    }

}
