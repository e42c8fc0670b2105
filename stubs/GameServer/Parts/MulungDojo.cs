// Stands in for the game server's mulung dojo run (Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo), a
// part of the thema dungeon part: a potion drunk in a dojo run starts the potion cool time of its mode
// (the MulungDojo row's PotionCoolTimeSecond, SN_PotionCoolTime), and a run past its mode's TimeLimit
// (seen at the character's next request, its keep-alive ping at the latest) is over: the client gets the
// run's result (SN_TimeOver: its seconds, no floor cleared by the stand-in, its rank in the week's
// ranking, which keeps the run), and the result's confirm returns (QA_ReturnPosition). Once a week of
// the character's runs has ended, its weekly reward (NWeeklyRanking): its best run of the last such
// week, its rank there and the reward row of that rank (QA_SelectMurungReward, from the server's own
// MulungDojoReward.csv), and the reward's items taken into the bag (QA_AcceptMurungReward).
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;
using ItemCode = Logic.NProtocol.NCode.Game.Item;
using RankingCode = Logic.NProtocol.NCode.Game.Ranking;

namespace GameServer.Parts
{
    public partial class ThemaDungeon
    {
        private void RegisterDojo(Server server)
        {
            server.OnAfter(DojoPotion);
            server.OnAfter(DojoTimeOver);
            server.Game(RankingCode.QA_SelectMurungReward, QA_SelectMurungReward);
            server.Game(RankingCode.QA_AcceptMurungReward, QA_AcceptMurungReward);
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

        /// <summary>
        /// The reward waiting for a character: the last ended week of its runs whose reward it has
        /// not taken, its best run of that week with its rank (0 the first) and the week's count, and
        /// the MulungDojoReward row of that rank type and rank (null where the rank has none); why
        /// not where no such week or run is.
        /// </summary>
        private string DojoReward(Character character, out int week, out WeeklyRanking.Record record, out int rankNum, out int count, out Dictionary<string, string> row)
        {
            List<int> weeks;
            int thisWeek = Week(DateTime.Now);
            week = runWeeks.TryGetValue(character.No, out weeks) && weeks.Exists(w => w < thisWeek) ? weeks.Where(w => w < thisWeek).Max() : 0;
            record = server.Part<WeeklyRanking>().Best(character.No, week, out rankNum, out count);
            int rankType = null == record ? 0 : record.RankType;
            long rank = rankNum + 1;
            row = Sheet.Read("MulungDojoReward").Find(r => int.Parse(r["RankType"]) == rankType && long.Parse(r["Rank"]) == rank);
            if (0 == week)
            {
                return character.Name + " has no dojo reward to take";
            }
            return null == record ? string.Format("{0} has no dojo record of week {1}", character.Name, week) : null;
        }

        /// <summary>
        /// The reward of the last ended week of the character's runs, in the order QA_SelectMurungReward
        /// reads it: grade (the rank type), rank, score (the floor), top percent, whether a reward
        /// row is of that rank, then that row as the rewards' list holds it.
        /// </summary>
        private string QA_SelectMurungReward(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(RankingCode.QA_SelectMurungReward, World.ErrorUnknown, "no character in the field");
            }
            int week, rankNum, count;
            WeeklyRanking.Record record;
            Dictionary<string, string> row;
            string why = DojoReward(character, out week, out record, out rankNum, out count, out row);
            if (null != why)
            {
                return session.Refuse(RankingCode.QA_SelectMurungReward, World.ErrorUnknown, why);
            }
            Writer writer = Session.Ack(RankingCode.QA_SelectMurungReward);
            writer.Write(record.RankType);
            writer.Write(rankNum);
            writer.Write((long)record.Floor);
            writer.Write((rankNum + 1) * 100 / count);
            writer.Write(null != row);
            string items = "none";
            if (null != row)
            {
                writer.Write(uint.Parse(row["Index"]));
                writer.Write(int.Parse(row["RankType"]));
                writer.Write(int.Parse(row["JobIndex"]));
                writer.Write(long.Parse(row["Rank"]));
                items = WeeklyRanking.WriteRewardItems(writer, row);
            }
            session.Send(writer);
            return string.Format("{0}'s dojo reward of week {1}: rank type {2}, rank {3} of {4}, {5}F {6}s, reward {7}", character.Name, week,
                record.RankType, rankNum + 1, count, record.Floor, record.Seconds, items);
        }

        /// <summary>
        /// The reward's items go into the bag and every ended week of the character's runs counts as
        /// rewarded; the answer holds the rank type and the result. No reward waiting, a rank
        /// without a reward row or a bag without room for it is refused.
        /// </summary>
        private string QA_AcceptMurungReward(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(RankingCode.QA_AcceptMurungReward, World.ErrorUnknown, "no character in the field");
            }
            int week, rankNum, count;
            WeeklyRanking.Record record;
            Dictionary<string, string> row;
            string why = DojoReward(character, out week, out record, out rankNum, out count, out row);
            if (null == why && null == row)
            {
                why = string.Format("{0}'s rank {1} of week {2} has no reward", character.Name, rankNum + 1, week);
            }
            List<KeyValuePair<ushort, int>> itemList = new List<KeyValuePair<ushort, int>>();
            for (int i = 0; null == why && i < 2; i++)
            {
                string item = "Item[" + i + "].";
                if ("Item" == row[item + "Type"])
                {
                    itemList.Add(new KeyValuePair<ushort, int>(ushort.Parse(row[item + "Key"]), int.Parse(row[item + "Value"])));
                }
            }
            if (null == why && itemList.Exists(pair => !Items.Fits(character, pair.Key, pair.Value)))
            {
                why = character.Name + "'s bag has no room for the dojo reward";
            }
            if (null != why)
            {
                return session.Refuse(RankingCode.QA_AcceptMurungReward, World.ErrorUnknown, why);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            foreach (KeyValuePair<ushort, int> pair in itemList)
            {
                Items.Put(server.World, character, pair.Key, pair.Value, transaction);
            }
            transaction.Send(session);
            int thisWeek = Week(DateTime.Now);
            runWeeks[character.No].RemoveAll(w => w < thisWeek);
            Writer writer = Session.Ack(RankingCode.QA_AcceptMurungReward);
            writer.Write(record.RankType);
            writer.Write(true);
            session.Send(writer);
            return string.Format("{0} takes the dojo reward of week {1} (rank {2} of {3}): {4}", character.Name, week, rankNum + 1, count,
                string.Join(" + ", itemList.Select(pair => string.Format("{0} x{1} ({2} in the bag)", pair.Key, pair.Value, Items.Total(character, pair.Key)))));
        }
    }
}
