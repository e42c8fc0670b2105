/*
 * Asks for an item revive in a thema dungeon. Execute reads the server tick when it runs and
 * writes it first. It then writes the terrain index, the x position, the right flag, the
 * buff-freezer flag and the useHyper flag, and posts the packet. Send builds and executes in one
 * call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class QA_ItemRevive : ICommand
    {
        // Constructor
        private ushort terrainIndex;
        private int x;
        private bool right;
        private bool buffFreezer;
        private bool useHyper;
        public QA_ItemRevive(ushort terrainIndex, int x, bool right, bool buffFreezer, bool useHyper) {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.buffFreezer = buffFreezer;
            this.useHyper = useHyper;
        }

        // Description
        public string Description {
            get { return string.Format("NThemaDungeon.QA_ItemRevive :  {0} / {1} / {2} / {3} / {4}", terrainIndex, x, right, buffFreezer, useHyper); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_ThemaDungeonItemRevive);
            // The tick is read at Execute, not at construction, so a command built earlier still
            // sends the tick current at posting time.
            ulong serverTick = Static.Entity.ServerTick;
            w.Write(serverTick);
            w.Write(terrainIndex);
            w.Write(x);
            w.Write(right);
            w.Write(buffFreezer);
            w.Write(useHyper);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer, bool useHyper) {
            QA_ItemRevive q = new QA_ItemRevive(terrainIndex, x, right, buffFreezer, useHyper);
            q.Execute();
        }
    }
}
