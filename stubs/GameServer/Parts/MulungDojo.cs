// Stands in for the game server's mulung dojo run (Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo), a
// part of the thema dungeon part: a potion drunk in a dojo run starts the potion cool time of its mode
// (the MulungDojo row's PotionCoolTimeSecond, SN_PotionCoolTime), and a run past its mode's TimeLimit
// (seen at the character's next request, its keep-alive ping at the latest) is over: the client gets the
// run's result (SN_TimeOver: its seconds, no floor cleared by the stand-in, its rank in the week's
// ranking, which keeps the run), and the result's confirm returns (QA_ReturnPosition).
using System;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;
using ItemCode = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public partial class ThemaDungeon
    {
        private void RegisterDojo(Server server)
        {
            server.OnAfter(DojoPotion);
            server.OnAfter(DojoTimeOver);
        }

        private static int BagCount(Character character)
        {
            return character.Bag.Sum(item => item.Count);
        }

        /// <summary>
        /// The dojo's weekly ranking keeps the run (the stand-in's runs clear no floor).
        /// </summary>
        private WeeklyRanking.Record keepDojoRun(Character character, Return run, int seconds)
        {
            WeeklyRanking.Record record = new WeeklyRanking.Record { CharNo = character.No, Name = character.Name, Job = character.Job, Level = character.Level,
                RankType = run.Mode, Week = WeeklyRanking.Week(run.StartTime), Floor = 0, Seconds = seconds };
            server.Part<WeeklyRanking>().Add(record);
            return record;
        }

        /// <summary>
        /// A potion drunk (one fewer in the bag) in a dojo run: the mode's potion cool time from now.
        /// </summary>
        private string DojoPotion(Session session, uint code)
        {
            Character character = session.Character;
            Return run;
            if (null == character || !returnTree.TryGetValue(character.No, out run) || "MulungDojo" != run.Type || run.Over)
            {
                return null;
            }
            int count = BagCount(character);
            bool drunk = ItemCode.CQ_UsePotion == code && count < run.BagCount;
            run.BagCount = count;
            if (!drunk)
            {
                return null;
            }
            DateTime start = DateTime.Now;
            DateTime end = start.AddSeconds(dojos[run.Dungeon].Modes[run.Mode][3]);
            Writer writer = new Writer(Code.SN_PotionCoolTime);
            writer.Write(start);
            writer.Write(end);
            session.Send(writer);
            return string.Format("{0}'s dojo potion cool time runs to {1:HH:mm:ss} ({2}s)", character.Name, end, dojos[run.Dungeon].Modes[run.Mode][3]);
        }

        /// <summary>
        /// Past the run's time limit the dojo run is over, once: the week's ranking keeps it and the
        /// client gets its result in the order MulungDojo.Deserialize reads it.
        /// </summary>
        private string DojoTimeOver(Session session, uint code)
        {
            Character character = session.Character;
            Return run;
            if (null == character || !returnTree.TryGetValue(character.No, out run) || "MulungDojo" != run.Type || run.Over || DateTime.Now < run.EndTime)
            {
                return null;
            }
            run.Over = true;
            int seconds = (int)(run.EndTime - run.StartTime).TotalSeconds;
            int order = server.Part<WeeklyRanking>().Order(keepDojoRun(character, run, seconds));
            Writer writer = new Writer(Code.SN_TimeOver);
            writer.Write(0);                  // dojo coin
            writer.Write(false);              // clear time
            writer.Write(seconds);
            writer.Write(false);              // every floor finished
            writer.Write(0);                  // floor
            writer.Write(order);
            writer.Write(DateTime.MinValue);  // potion cool time
            writer.Write(DateTime.MinValue);
            session.Send(writer);
            return string.Format("{0}'s mulung dojo time is over: {1}s, floor 0, rank {2}", character.Name, seconds, order);
        }
    }
}
