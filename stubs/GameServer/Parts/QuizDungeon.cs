// Stands in for the game server's OX quiz (Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon), a part
// of the thema dungeon part: the quick entry of a QuizDungeon row of the ThemaDungeon sheet into the quiz's
// world (OxQuiz01), its run as the client asks for it there (SN_DungeonSerialize), and the quiz, stepped by
// the clock at each request of the character: the start, each question of the stand-in's quiz table with
// its countdown, the answer judged by the side the character stands on (O left of the map's middle, X
// right), the wrong side leaving the quiz, and the finish after the last question, back where it stood;
// as the quiz ends, a count of right answers within its QuizDungeon row's reward range earns the row's
// event reward (SN_QuizDungeonReward, its item into the bag).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;

namespace GameServer.Parts
{
    public partial class ThemaDungeon
    {
        // The stand-in's quiz table: a question's language code, its answer (true O), the answer's text.
        private static readonly string[][] quizTable = {
            new[] { "OxQuiz_Q28901", "O", "OxQuiz_A28901" },
            new[] { "OxQuiz_Q28902", "X", "OxQuiz_A28902" },
        };
        private const string QuizWorld = "OxQuiz01";
        private const int QuizMiddle = 608;     // half the width of the quiz's map
        private const int QuizCountdown = 9;    // seconds to choose a side
        private const int QuizPause = 3;        // seconds before a question and after an answer

        private class Quiz
        {
            public DateTime Next;   // the time of the next step
            public int Question;    // the question asked (-1 none yet)
            public bool Asked;      // its answer is still to come
            public bool Over;       // the quiz is over for it: it leaves at the next step
            public int Counted;     // the countdown's last second told
        }

        private readonly Dictionary<long, Quiz> quizTree = new Dictionary<long, Quiz>();
        private readonly Dictionary<int, ushort> quizDungeons = new Dictionary<int, ushort>();
        private readonly Dictionary<int, Dictionary<string, string>> quizRewards = new Dictionary<int, Dictionary<string, string>>();

        private void RegisterQuiz(Server server, Dictionary<string, ushort> worlds)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("ThemaDungeon"))
            {
                if ("QuizDungeon" == row["DungeonType"] && worlds.ContainsKey(QuizWorld))
                {
                    quizDungeons[int.Parse(row["Index"])] = worlds[QuizWorld];
                    quizRewards[int.Parse(row["Index"])] = Sheet.Read("QuizDungeon").Find(quizRow => quizRow["Code"] == row["QuizDungeon"]);
                }
            }
            server.Game(Code.QA_QuizDungeonQuickEnter, QA_QuizDungeonQuickEnter);
            server.OnAfter((session, code) => StepQuiz(session));
        }

        /// <summary>
        /// The quiz's entry: the character leaves its place for the quiz's world, whose run starts as
        /// the client asks for it there.
        /// </summary>
        private string QA_QuizDungeonQuickEnter(Session session, Reader reader)
        {
            int index;
            int mode;
            reader.Read(out index);
            reader.Read(out mode);
            Character character = session.Character;
            ushort world;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.QA_QuizDungeonQuickEnter, World.ErrorUnknown, "no character in the field");
            }
            if (!quizDungeons.TryGetValue(index, out world))
            {
                return session.Refuse(Code.QA_QuizDungeonQuickEnter, World.ErrorUnknown, string.Format("no quiz dungeon {0}", index));
            }
            Writer writer = Session.Ack(Code.QA_QuizDungeonQuickEnter);
            writer.Write(false);              // not away
            writer.Write(index);
            writer.Write(mode);
            writer.Write(0);                  // difficulty
            writer.Write((ulong)Environment.TickCount64 + QuizPause * 1000);   // the quiz's start
            session.Send(writer);
            Return back = new Return { World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX,
                Dungeon = index, Mode = mode, Type = "QuizDungeon", StartTime = DateTime.Now };
            returnTree[character.No] = back;
            Warp(session, world, 1, 100, true);
            return string.Format("{0} enters quiz dungeon {1} (world {2})", character.Name, index, world);
        }

        /// <summary>
        /// SN_DungeonSerialize's quiz part: the UI flags, the last text, those left and those in.
        /// </summary>
        private string SerializeQuiz(Session session, Writer writer, Return run)
        {
            Quiz quiz;
            if (!quizTree.TryGetValue(session.Character.No, out quiz))
            {
                quiz = new Quiz { Next = DateTime.Now.AddSeconds(QuizPause), Question = -1 };
                quizTree[session.Character.No] = quiz;
            }
            writer.Write(true);
            writer.Write(false);
            writer.Write(0 > quiz.Question ? string.Empty : quizTable[quiz.Question][0]);
            writer.Write(1);
            writer.Write(1);
            session.Send(writer);
            return string.Format("{0} is in quiz dungeon {1}, {2} question(s)", session.Character.Name, run.Dungeon, quizTable.Length);
        }

        /// <summary>
        /// The quiz's next step once its time has come: the next question (the first one after the
        /// start), the countdown, or the answer by the side the character stands on.
        /// </summary>
        private string StepQuiz(Session session)
        {
            Quiz quiz;
            Character character = session.Character;
            if (null == character || !quizTree.TryGetValue(character.No, out quiz))
            {
                return null;
            }
            int left = (int)Math.Ceiling((quiz.Next - DateTime.Now).TotalSeconds);
            if (quiz.Asked && 0 < left && left < quiz.Counted)
            {
                quiz.Counted = left;
                Writer counting = new Writer(Code.SN_QuizDungeonCounting);
                counting.Write(left);
                session.Send(counting);
                return null;
            }
            if (0 < left)
            {
                return null;
            }
            if (quiz.Over)
            {
                session.Send(new Writer(Code.SN_QuizDungeonLeave));
                quizTree.Remove(character.No);
                Return back = returnTree[character.No];
                returnTree.Remove(character.No);
                Warp(session, back.World, back.Terrain, back.X, back.Direction);
                return string.Format("quiz: {0} leaves the quiz for world {1} at {2}", character.Name, back.World, back.X);
            }
            if (!quiz.Asked)
            {
                if (0 > quiz.Question)
                {
                    session.Send(new Writer(Code.SN_QuizDungeonWaitLeave));
                    session.Send(new Writer(Code.SN_QuizDungeonStart));
                }
                quiz.Question++;
                quiz.Asked = true;
                quiz.Next = DateTime.Now.AddSeconds(QuizCountdown);
                quiz.Counted = QuizCountdown;
                Writer question = new Writer(Code.SN_QuizDungeonQuestion);
                question.Write(quizTable[quiz.Question][0]);
                question.Write(20 - quiz.Question - 1);
                session.Send(question);
                Writer counting = new Writer(Code.SN_QuizDungeonCounting);
                counting.Write(QuizCountdown);
                session.Send(counting);
                return string.Format("quiz: {0} is asked question {1} ({2})", character.Name, quiz.Question + 1, quizTable[quiz.Question][0]);
            }
            string[] row = quizTable[quiz.Question];
            bool side = character.PositionX < QuizMiddle;
            bool right = side == ("O" == row[1]);
            quiz.Asked = false;
            quiz.Next = DateTime.Now.AddSeconds(QuizPause);
            Writer answer = new Writer(Code.SN_QuizDungeonAnswer);
            answer.Write(row[2]);
            answer.Write("O" == row[1]);
            answer.Write(right ? 1 : 0);
            answer.Write(1);
            session.Send(answer);
            string note = string.Format("quiz: {0} stands on {1} at {2} for question {3} ({4}): {5}", character.Name, side ? "O" : "X", character.PositionX,
                quiz.Question + 1, row[1], right ? "right" : "wrong");
            if (right && quiz.Question + 1 < quizTable.Length)
            {
                return note;
            }
            if (right)
            {
                session.Send(new Writer(Code.SN_QuizDungeonFinish));
            }
            Writer message = new Writer(Code.SN_QuizDungeonMessage);
            message.Write(right ? "OxQuiz_Clear" : "OxQuiz_Fail");
            session.Send(message);
            quiz.Over = true;
            int rights = right ? quiz.Question + 1 : quiz.Question;
            return string.Format("{0}; {1} with {2} of {3} right{4}", note, right ? "finishes the quiz" : "is out of the quiz",
                rights, quizTable.Length, QuizReward(session, rights));
        }

        /// <summary>
        /// The quiz's event reward for a count of right answers within its QuizDungeon row's reward
        /// range: the reward's item into the bag (an item transaction), then the reward's code and the
        /// event reward table's frame; none for another count or a full bag.
        /// </summary>
        private string QuizReward(Session session, int rights)
        {
            Character character = session.Character;
            Dictionary<string, string> row;
            if (!quizRewards.TryGetValue(returnTree[character.No].Dungeon, out row) || null == row
                || rights < int.Parse(row["Reward.MinAnswer"]) || rights > int.Parse(row["Reward.MaxAnswer"]))
            {
                return ", no reward";
            }
            Dictionary<string, string> reward = Operate.EventRewards.Find(each => each["Code"] == row["Reward.EventRewardCode"]);
            ushort item = ushort.Parse(reward["Item"]);
            int count = int.Parse(reward["Count"]);
            if (!Items.Fits(character, item, count))
            {
                return ", no reward: the bag is full";
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Put(server.World, character, item, count, transaction);
            transaction.Send(session);
            Writer writer = new Writer(Code.SN_QuizDungeonReward);
            writer.Write(reward["Code"]);
            writer.Write(Operate.EventRewardFrame);
            session.Send(writer);
            return string.Format(", rewarded {0}: {1} x{2}", reward["Code"], item, count);
        }
    }
}
