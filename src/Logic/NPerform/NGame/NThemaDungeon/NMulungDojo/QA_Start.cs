/*
 * Starts a dojo run. Execute looks up the table record for the given index and stores it as the
 * user's current thema-dungeon record. It then posts the same index. Send runs construction and
 * Execute together.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NMulungDojo
{
    public class QA_Start : ICommand
    {
        // Constructor
        private int flyweightIndex;
        public QA_Start(int flyweightIndex) {
            this.flyweightIndex = flyweightIndex;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_MulungDojoStart {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            // The lookup and store happen before Post, so user state is already set when the
            // packet goes out.
            Static.Entity.User.ThemaDungeon.Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);

            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_MulungDojoStart);
            w.Write(flyweightIndex);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(int flyweightIndex) {
            QA_Start q = new QA_Start(flyweightIndex);
            q.Execute();
        }
    }
}
