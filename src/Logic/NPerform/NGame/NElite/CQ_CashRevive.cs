/*
 * Sends a cash revive request with the position and options to revive at. Send builds the command
 * and runs it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{
    public class CQ_CashRevive : ICommand 
    {
        private ushort terrainIndex;
        private int x;
        private bool right;
        private bool buffFreezer;
        
        public CQ_CashRevive(ushort terrainIndex, int x, bool right, bool buffFreezer) 
        {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.buffFreezer = buffFreezer;
        }
        public string Description
        {
            get { return string.Format("NElite.CQ_CashRevive :  {0} / {1} / {2} / {3}", terrainIndex, x, right, buffFreezer); }
        }

        public void Execute()
        {
            var writer = new Writer(268635147u);
            // ServerTick is read when Execute runs, not at construction, and is written first,
            // ahead of terrainIndex, x, right and buffFreezer. Description leaves it out, so its
            // text lacks the tick that was sent.
            var serverTick = Static.Entity.ServerTick;
            writer.Write(serverTick);
            writer.Write(terrainIndex);
            writer.Write(x);
            writer.Write(right);
            writer.Write(buffFreezer);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer)
        {
            var command = new CQ_CashRevive(terrainIndex, x, right, buffFreezer);
            command.Execute();

        }
    }

}
