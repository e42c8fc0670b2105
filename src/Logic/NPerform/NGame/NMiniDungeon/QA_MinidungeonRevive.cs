/*
 * Posts a mini-dungeon revive request with a terrain index, an x position, a facing flag and a
 * buff flag, preceded by the entity's current server tick.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class QA_MinidungeonRevive : ICommand
    {
        private ushort terrainIndex;
        private int x;
        private bool right;
        private bool buffFreezer;

        public QA_MinidungeonRevive(ushort terrainIndex, int x, bool right, bool buffFreezer)
        {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.buffFreezer = buffFreezer;
        }

        #region " Logic "

        public string Description
        {
            get { return string.Format("MiniDungeon.QA_MinidungeonRevive {0} / {1} / {2} / {3}", this.terrainIndex, this.x, this.right, this.buffFreezer); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.QA_MinidungeonRevive);
            // The tick is read when Execute runs, not when the command is built. It is written
            // first, ahead of the four constructor values.
            ulong virtualTick = Static.Entity.ServerTick;
            writer.Write(virtualTick);
            // Field widths follow the types: a ushort, an int, then two bools.
            writer.Write(terrainIndex);
            writer.Write(x);
            writer.Write(right);
            writer.Write(buffFreezer);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer)
        {
            QA_MinidungeonRevive cmd = new QA_MinidungeonRevive(terrainIndex, x, right, buffFreezer);
            cmd.Execute();
        }
        #endregion
    }
}
