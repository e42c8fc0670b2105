/*
 * Accepts a thema-dungeon entry by posting the local infra index and the dungeon number, then
 * installs a nested callback on the game-server feature. If that callback's OnChannelAway is
 * invoked, it raises the thema-dungeon OnAcceptAway event and resends nothing. Send constructs and
 * executes in one step.
 */
using Swift.Infra.Network.Packet;
using Feature = Logic.NFeature;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class QA_Accept : ICommand
    {
        // Constructor
        private ushort localInfraIndex;
        private long dungeonNo;
        public QA_Accept(ushort localInfraIndex, long dungeonNo) {
            this.localInfraIndex = localInfraIndex;
            this.dungeonNo = dungeonNo;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_Accept {0} / {1}", localInfraIndex, dungeonNo); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_Accept);
            w.Write(localInfraIndex);
            w.Write(dungeonNo);
            Static.Entity.Channel.Post(w);

            // This is set after Post and replaces whatever callback an earlier command registered.
            Static.Entity.GameServer.AwayCallback = new AwayCallback();
        }

        // Static
        public static void Send(ushort localInfraIndex, long dungeonNo) {
            QA_Accept q = new QA_Accept(localInfraIndex, dungeonNo);
            q.Execute();
        }

        // AwayCallback
        private class AwayCallback : Feature.GameServer.IAwayCallback
        {
            public void OnChannelAway() { Logic.NEvent.Static.GameThemaDungeon.OnAcceptAway(); }
        }
    }
}
