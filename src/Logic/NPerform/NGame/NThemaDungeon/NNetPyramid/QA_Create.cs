/*
 * Creates a net-pyramid dungeon. Execute first records the table entry found for flyweightIndex
 * and the mode index on the user's thema-dungeon state. It then posts both indexes in that order.
 * Send builds the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NNetPyramid
{
    public class QA_Create : ICommand
    {
        // Constructor
        private int flyweightIndex;
        private int modeIndex;
        public QA_Create(int flyweightIndex, int modeIndex) {
            this.flyweightIndex = flyweightIndex;
            this.modeIndex = modeIndex;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.NetPyramid.QA_Create {0} / {1}", flyweightIndex, modeIndex); }
        }

        // Execute
        public void Execute() {
            // User state is written before posting. For example, Send(5, 1) looks up record 5,
            // stores it with mode 1, then writes 5 and 1.
            Static.Entity.User.ThemaDungeon.Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
            Static.Entity.User.ThemaDungeon.ModeIndex = modeIndex;

            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_NetPyramidCreate);
            w.Write(flyweightIndex);
            w.Write(modeIndex);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(int flyweightIndex, int modeIndex) {
            QA_Create q = new QA_Create(flyweightIndex, modeIndex);
            q.Execute();
        }
    }
}
