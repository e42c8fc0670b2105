/*
 * Holds quiz-dungeon state (UI flags, a start tick, and the last message and user counts), read by
 * Deserialize and reset by Clear.
 */
namespace Logic.NFeature.NProperty.NThemaDungeon
{
    public class QuizDungeon
    {
        public bool DungeonUI = false;
        public bool MainUI;

        public QuizDungeon()
        {
        }

        /// <summary>
        /// Not read by Deserialize; it changes only through outside assignment and is reset to zero
        /// by Clear.
        /// </summary>
        public ulong StartTick { get; set; }

        string lastMessage = null;
        public string LastMessage
        {
            get { return lastMessage; }
        }

        int lastRemainUser = 0;
        public int LastRemainUser
        {
            get { return lastRemainUser; }
        }

        int lastTotalUser = 0;
        public int LastTotalUser
        {
            get { return lastTotalUser; }
        }

        public void Clear()
        {
            DungeonUI = false;
            MainUI = true;
            StartTick = 0;
            lastMessage = null;
            lastRemainUser = 0;
            lastTotalUser = 0;
        }

        public void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool result = true;

            // Field order on the stream is fixed: DungeonUI, MainUI, message, remaining users,
            // total users.
            result = reader.Read(out DungeonUI);
            result = reader.Read(out MainUI);
            result = reader.Read(out lastMessage);
            result = reader.Read(out lastRemainUser);
            result = reader.Read(out lastTotalUser);

            Swift.Infra.Trace.Assert(result == true);
        }
    }
}
