/*
 * Asks for a paid revive in a thema dungeon. Execute reads the current server tick at the moment
 * it runs and writes it first. It then writes the terrain index, the x position, the right flag
 * and the buff-freezer flag, and posts the packet. Send builds and executes in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class QA_CashRevive : ICommand
    {
        // Constructor
        private ushort terrainIndex;
        private int x;
        private bool right;
        private bool buffFreezer;
        public QA_CashRevive(ushort terrainIndex, int x, bool right, bool buffFreezer) {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.buffFreezer = buffFreezer;
        }

        // Description
        public string Description {
            get { return string.Format("NThemaDungeon.QA_CashRevive :  {0} / {1} / {2} / {3}", terrainIndex, x, right, buffFreezer); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_ThemaDungeonCashRevive);
            // The tick is taken at Execute, not at construction, so a command built earlier still
            // sends the tick from the time it is posted.
            ulong serverTick = Static.Entity.ServerTick;
            w.Write(serverTick);
            w.Write(terrainIndex);
            w.Write(x);
            w.Write(right);
            w.Write(buffFreezer);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer) {
            QA_CashRevive q = new QA_CashRevive(terrainIndex, x, right, buffFreezer);
            q.Execute();
        }
    }
}
