/*
 * Quick-enters a net-pyramid dungeon. Execute stores the looked-up table record and the mode on
 * the user, posts flyweightIndex, modeIndex and the useAway flag, then registers a nested callback
 * on the game-server feature. When that callback's OnChannelAway runs, it resends the same request
 * with useAway set to false. That resend again installs a fresh callback with the same indexes.
 */
using Swift.Infra.Network.Packet;
using Feature = Logic.NFeature;

namespace Logic.NPerform.NGame.NThemaDungeon.NNetPyramid
{
    public class QA_QuickEnter : ICommand
    {
        // Constructor
        public int flyweightIndex;
        public int modeIndex;
        /// <summary>
        /// Send defaults this to true, and the callback's resend always passes false.
        /// </summary>
        private bool useAway;

        public QA_QuickEnter(int flyweightIndex, int modeIndex, bool useAway) {
            this.flyweightIndex = flyweightIndex;
            this.modeIndex = modeIndex;
            this.useAway = useAway;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.NetPyramid.QA_QuickEnter {0} / {1}", flyweightIndex, modeIndex); }
        }

        // Execute
        public void Execute() {
            Static.Entity.User.ThemaDungeon.Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
            Static.Entity.User.ThemaDungeon.ModeIndex = modeIndex;

            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_NetPyramidQuickEnter);
            w.Write(flyweightIndex);
            w.Write(modeIndex);
            w.Write(useAway);
            Static.Entity.Channel.Post(w);

            // This assignment replaces any callback set earlier, so only the latest registering
            // command responds. For example, Send(7, 2) posts 7, 2, true, and a later away notice
            // triggers Send(7, 2, false).
            Static.Entity.GameServer.AwayCallback = new AwayCallback(flyweightIndex, modeIndex);
        }

        // Static
        public static void Send(int flyweightIndex, int modeIndex, bool useAway = true) {
            QA_QuickEnter q = new QA_QuickEnter(flyweightIndex, modeIndex, useAway);
            q.Execute();
        }

        // AwayCallback
        private class AwayCallback : Feature.GameServer.IAwayCallback
        {
            public int flyweightIndex;
            public int modeIndex;
            public AwayCallback(int flyweightIndex, int modeIndex) {
                this.flyweightIndex = flyweightIndex;
                this.modeIndex = modeIndex;
            }
            public void OnChannelAway() { QA_QuickEnter.Send(flyweightIndex, modeIndex, false); }
        }
    }
}
