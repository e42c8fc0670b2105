/*
 * Starts a daily dungeon by posting the index of a given table record. The record is held until
 * Execute, which reads its Index value, casts it to int and writes it as the only field.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NDailyDungeon
{
    public class QA_Start : ICommand
    {
        // Constructor
        private Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight;
        /// <summary>
        /// flyweight must be non-null, because both Description and Execute dereference it.
        /// </summary>
        public QA_Start(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight) {
            this.flyweight = flyweight;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_DailyDungeonStart / {0}", flyweight.Index.Value); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_DailyDungeonStart);
            w.Write((int)flyweight.Index.Value);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight) {
            QA_Start q = new QA_Start(flyweight);
            q.Execute();
        }
    }
}
