/*
 * Quick-enters a quiz dungeon. Execute stores the looked-up table record and the mode on the user,
 * then posts flyweightIndex, modeIndex, the hotTime flag and the useAway flag in that order. It
 * then registers a nested callback on the game-server feature, replacing any earlier one. Unlike
 * the other quick-enter commands, Send has no default for useAway, so callers must always pass it.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NQuizDungeon
{
    public class QA_QuickEnter : ICommand
    {
        // Constructor
        private int flyweightIndex;
        private int modeIndex;
        private bool hotTime;
        private bool useAway;

        public QA_QuickEnter(int flyweightIndex, int modeIndex, bool hotTime, bool useAway) {
            this.flyweightIndex = flyweightIndex;
            this.modeIndex = modeIndex;
            this.hotTime = hotTime;
            this.useAway = useAway;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QuizDungeon.QA_QuickEnter {0} / {1} / {2} / {3}", flyweightIndex, modeIndex, hotTime, useAway); }
        }

        // Execute
        public void Execute() {
            Static.Entity.User.ThemaDungeon.Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
            Static.Entity.User.ThemaDungeon.ModeIndex = modeIndex;

            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_QuizDungeonQuickEnter);
            w.Write(flyweightIndex);
            w.Write(modeIndex);
            w.Write(hotTime);
            w.Write(useAway);
            Static.Entity.Channel.Post(w);

            // The callback keeps hotTime as well as both indexes, so the resend from OnChannelAway
            // repeats the same hot-time choice and only forces useAway to false. For example,
            // Send(3, 1, true, true) writes 3, 1, true, true, and a later away notice sends 3, 1,
            // true, false.
            Static.Entity.GameServer.AwayCallback = new AwayCallback(flyweightIndex, modeIndex, hotTime);
        }

        // Static
        public static void Send(int flyweightIndex, int modeIndex, bool hotTime, bool useAway) {
            QA_QuickEnter q = new QA_QuickEnter(flyweightIndex, modeIndex, hotTime, useAway);
            q.Execute();
        }

        // AwayCallback
        private class AwayCallback : Logic.NFeature.GameServer.IAwayCallback
        {
            public int flyweightIndex;
            public int modeIndex;
            public bool hotTime;
            public AwayCallback(int flyweightIndex, int modeIndex, bool hotTime) {
                this.flyweightIndex = flyweightIndex;
                this.modeIndex = modeIndex;
                this.hotTime = hotTime;
            }

            public void OnChannelAway() { QA_QuickEnter.Send(flyweightIndex, modeIndex, hotTime, false); }
        }
    }
}
