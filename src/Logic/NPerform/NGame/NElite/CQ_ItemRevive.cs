/*
 * Sends an item revive request with a position and options. The layout matches CQ_CashRevive plus
 * one trailing useHyper flag, and Send constructs the command and executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{
    public class CQ_ItemRevive : ICommand 
    {
        private ushort terrainIndex;
        private int x;
        private bool right;
        private bool buffFreezer;
        private bool useHyper;
        
        public CQ_ItemRevive(ushort terrainIndex, int x, bool right, bool buffFreezer, bool useHyper) 
        {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.buffFreezer = buffFreezer;
            this.useHyper = useHyper;
        }
        public string Description
        {
            get { return string.Format("NElite.CQ_ItemRevive :  {0} / {1} / {2} / {3} / {4}", terrainIndex, x, right, buffFreezer, useHyper); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_ItemRevive);
            // The tick is sampled when Execute runs and written first. The fields then follow as
            // terrainIndex, x, right, buffFreezer and useHyper; for example, a revive at x 120
            // facing right writes the tick, the terrain, 120, true, and then the two flags.
            var serverTick = Static.Entity.ServerTick;
            writer.Write(serverTick);
            writer.Write(terrainIndex);
            writer.Write(x);
            writer.Write(right);
            writer.Write(buffFreezer);
            writer.Write(useHyper);
            Static.Entity.Channel.Post(writer);
            
        }
        
        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer, bool useHyper)
        {
            var command = new CQ_ItemRevive(terrainIndex, x, right, buffFreezer, useHyper);
            command.Execute();

        }
    }

}
