// Stands in for the game server's weekly ranking of the mulung dojo (Logic.NProtocol.NState.NRun.
// NWeeklyRanking): the dojo records of the world (a few of the world's own, and each character's
// runs as the thema dungeon part ends them), ranked a week and a rank type (the dojo mode) at a time
// by floor, then time, as a whole or of one job; a page from the first rank, from a rank up or down,
// or around a character, each sent as its rows (SN_MurungRankList) and the end of the page
// (SN_MurungStartRendering), a page from the first rank with its first places' views for the detail
// (SN_MurungRankCharView, SN_MurungRankSuitView); and the character's own best, this week's and last week's record; and
// the dojo's rewards by rank (QA_SelectMurungRewardInfo, from the server's own MulungDojoReward.csv).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Ranking;

namespace GameServer.Parts
{
    public class WeeklyRanking : IPart
    {
        /// <summary>
        /// Rows a page holds (the client's Ranking.ScrollNextSearchCount).
        /// </summary>
        public const int PageCount = 50;

        /// <summary>
        /// A run's record: the floor it reached and its time in seconds, in the week and rank type
        /// (the dojo's mode) of the run.
        /// </summary>
        public class Record
        {
            public long CharNo;
            public string Name;
            public int Job;
            public int Level;
            public int RankType;
            public int Week;
            public int Floor;
            public int Seconds;
        }

        private readonly List<Record> recordList = new List<Record>();

        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            // The world's own runners of this week's beginner dojo (Job.csv's warrior).
            int week = Week(DateTime.Now);
            Add(new Record { CharNo = -1, Name = "Dojang", Job = 1, Level = 9, Week = week, Floor = 7, Seconds = 312 });
            Add(new Record { CharNo = -2, Name = "Sabum", Job = 1, Level = 8, Week = week, Floor = 4, Seconds = 405 });
            server.Game(Code.QA_SelectMurungFromType, QA_SelectMurungFromType);
            server.Game(Code.QA_SelectMurungFromIndex, QA_SelectMurungFromIndex);
            server.Game(Code.QA_SelectMurungFromCharNo, QA_SelectMurungFromCharNo);
            server.Game(Code.QA_SelectMurungInfo, QA_SelectMurungInfo);
            server.Game(Code.QA_SelectMurungRewardInfo, QA_SelectMurungRewardInfo);
        }

        public static int Week(DateTime day)
        {
            return day.Year * 100 + ISOWeek.GetWeekOfYear(day);
        }

        /// <summary>
        /// A run's record; a character keeps its best of a week and rank type.
        /// </summary>
        public void Add(Record record)
        {
            Record old = recordList.Find(r => r.CharNo == record.CharNo && r.Week == record.Week && r.RankType == record.RankType);
            if (null != old && (old.Floor > record.Floor || (old.Floor == record.Floor && old.Seconds <= record.Seconds)))
            {
                return;
            }
            recordList.Remove(old);
            recordList.Add(record);
        }

        /// <summary>
        /// The records of a week and rank type in rank order; job 0 is every job.
        /// </summary>
        private List<Record> Rank(int week, int rankType, int job)
        {
            return recordList
                .Where(r => r.Week == week && r.RankType == rankType && (0 == job || r.Job == job))
                .OrderByDescending(r => r.Floor)
                .ThenBy(r => r.Seconds)
                .ThenBy(r => r.CharNo)
                .ToList();
        }

        /// <summary>
        /// A record's rank (1 the first) among its week's and rank type's records of every job.
        /// </summary>
        public int Order(Record record)
        {
            return Rank(record.Week, record.RankType, 0).FindIndex(r => r.CharNo == record.CharNo) + 1;
        }

        /// <summary>
        /// A character's best record of a week, its rank there (0 the first) among that week's and
        /// rank type's records of every job, and their count; null where it has none.
        /// </summary>
        public Record Best(long charNo, int week, out int rankNum, out int count)
        {
            Record best = recordList.Where(r => r.CharNo == charNo && r.Week == week).OrderByDescending(r => r.Floor).ThenBy(r => r.Seconds).FirstOrDefault();
            List<Record> ranked = null == best ? new List<Record>() : Rank(week, best.RankType, 0);
            rankNum = ranked.IndexOf(best);
            count = ranked.Count;
            return best;
        }

        /// <summary>
        /// A record's time as the client packs it: minutes × 100 + seconds.
        /// </summary>
        private static int Packed(Record record)
        {
            return record.Seconds / 60 * 100 + record.Seconds % 60;
        }

        /// <summary>
        /// The ranks first..last (clamped) of this week as SN_MurungRankList rows, then the page's
        /// end; returns the names sent.
        /// </summary>
        private string SendPage(Session session, int rankType, int job, long first, long last)
        {
            int week = Week(DateTime.Now);
            List<Record> ranked = Rank(week, rankType, job);
            List<string> nameList = new List<string>();
            Writer rows = Session.Ack(Code.SN_MurungRankList);
            rows.Write(week);
            rows.Write(job);
            long start = Math.Max(0, first);
            long end = Math.Min(last, ranked.Count - 1);
            rows.Write((int)Math.Max(0, end - start + 1));
            for (long rankNum = start; rankNum <= end; rankNum++)
            {
                Record record = ranked[(int)rankNum];
                rows.Write((ulong)record.CharNo);
                rows.Write(rankNum);
                rows.Write(record.Name);
                rows.Write(record.Job);
                rows.Write(record.Level);
                rows.Write(string.Empty);     // guild name: the stand-in has no guilds here
                rows.Write((long)record.Floor);
                rows.Write(Packed(record));
                nameList.Add(string.Format("{0}. {1} {2}F {3}s", rankNum + 1, record.Name, record.Floor, record.Seconds));
            }
            session.Send(rows);
            Writer render = Session.Ack(Code.SN_MurungStartRendering);
            render.Write(week);
            render.Write(job);
            render.Write(PageCount);
            session.Send(render);
            for (int rankNum = 0; 0 == start && rankNum < TopCount && rankNum < ranked.Count; rankNum++)
            {
                SendTop(session, ranked[rankNum], rankNum);
            }
            return string.Format("rank type {0} job {1}: {2} of {3} ({4}){5}", rankType, job, nameList.Count, ranked.Count, string.Join(", ", nameList),
                0 == start && 0 < ranked.Count ? string.Format(", the first {0} in view", Math.Min(TopCount, ranked.Count)) : string.Empty);
        }

        /// <summary>
        /// The places of the dojo ranking's detail (NFunction.RankingPopup.MurungLoadAvatar), which a
        /// tab's or job's change clears before it asks for the page from the first rank.
        /// </summary>
        public const int TopCount = 3;

        /// <summary>
        /// One of the first places of a page from the first rank: its character as Logic.NFeature.View
        /// reads it after its number, number and rank (SN_MurungRankCharView), then its worn items
        /// (SN_MurungRankSuitView); a runner of the world's own has no character but its name, job
        /// and level, and the look of the customize sheets' first rows.
        /// </summary>
        private void SendTop(Session session, Record record, int rankNum)
        {
            Character character = server.World.AccountTree.Values.SelectMany(account => account.CharacterList).FirstOrDefault(each => each.No == record.CharNo)
                ?? new Character { No = record.CharNo, Name = record.Name, Job = (ushort)record.Job, Level = (ushort)record.Level, Gender = First("Gender"), Body = First("Body"), Ear = First("Ear"),
                    Face = First("Face"), Hair = First("Hair"), HairColor = First("Client.HairColor"), LensColor = First("Client.LensColor") };
            Writer view = Session.Ack(Code.SN_MurungRankCharView);
            view.Write((ulong)record.CharNo);
            view.Write(record.CharNo);
            view.Write(rankNum);
            Ranking.WriteView(view, character, string.Empty, false, false, false);
            session.Send(view);

            Writer suit = Session.Ack(Code.SN_MurungRankSuitView);
            suit.Write((ulong)record.CharNo);
            suit.Write((long)rankNum);             // read as an Int64
            suit.Write(character.Suit.Count);
            foreach (Item item in character.Suit)
            {
                suit.Write((int)item.Index);
            }
            suit.Write(0);                         // pets
            suit.Write(0);                         // jewel slots
            session.Send(suit);
        }

        private static ushort First(string sheet)
        {
            return ushort.Parse(Sheet.Read(sheet)[0]["Index"]);
        }

        /// <summary>
        /// The window opens on the beginner tab, every job, from the first rank.
        /// </summary>
        private string QA_SelectMurungFromType(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_SelectMurungFromType, World.ErrorUnknown, "no character in the field");
            }
            session.Send(Session.Ack(Code.QA_SelectMurungFromType));
            return session.Character.Name + " opens the dojo ranking: " + SendPage(session, 0, 0, 0, PageCount - 1);
        }

        /// <summary>
        /// A page from a rank: up (1) the page above it, down (0) the page below it, else (2) the
        /// page that starts there.
        /// </summary>
        private string QA_SelectMurungFromIndex(Session session, Reader reader)
        {
            int rankType;
            int job;
            byte isUpScroll;
            long fromRank;
            reader.Read(out rankType);
            reader.Read(out job);
            reader.Read(out isUpScroll);
            reader.Read(out fromRank);
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_SelectMurungFromIndex, World.ErrorUnknown, "no character in the field");
            }
            long first = 1 == isUpScroll ? fromRank - PageCount : 0 == isUpScroll ? fromRank + 1 : fromRank;
            session.Send(Session.Ack(Code.QA_SelectMurungFromIndex));
            return SendPage(session, rankType, job, first, first + PageCount - 1);
        }

        /// <summary>
        /// The page that holds a character's rank of this week.
        /// </summary>
        private string QA_SelectMurungFromCharNo(Session session, Reader reader)
        {
            ulong charNo;
            int job;
            int rankType;
            reader.Read(out charNo);
            reader.Read(out job);
            reader.Read(out rankType);
            int rankNum = Rank(Week(DateTime.Now), rankType, job).FindIndex(r => r.CharNo == (long)charNo);
            if (null == session.Character || 0 > rankNum)
            {
                return session.Refuse(Code.QA_SelectMurungFromCharNo, World.ErrorUnknown, "no dojo record of character " + charNo);
            }
            long first = rankNum / PageCount * PageCount;
            session.Send(Session.Ack(Code.QA_SelectMurungFromCharNo));
            return SendPage(session, rankType, job, first, first + PageCount - 1);
        }

        /// <summary>
        /// The character's own records: its best ever (rank type, none, floor, time as a time of
        /// day's minutes and seconds), then this week's and last week's (none, floor, time, rank,
        /// ranked count, top percent, rank type; last week's with its reward taken, which the
        /// stand-in gives none of). A flag is true where the character has no such record.
        /// </summary>
        private string QA_SelectMurungInfo(Session session, Reader reader)
        {
            int job;
            reader.Read(out job);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.QA_SelectMurungInfo, World.ErrorUnknown, "no character in the field");
            }
            Record best = recordList.Where(r => r.CharNo == character.No).OrderByDescending(r => r.Floor).ThenBy(r => r.Seconds).FirstOrDefault();
            Writer writer = Session.Ack(Code.QA_SelectMurungInfo);
            writer.Write(null == best ? 0 : best.RankType);
            writer.Write(null == best);
            writer.Write(null == best ? 0 : best.Floor);
            writer.Write(DateTime.MinValue.AddSeconds(null == best ? 0 : best.Seconds));
            int week = Week(DateTime.Now);
            string now = WriteWeek(writer, character, week, job);
            string last = WriteWeek(writer, character, Week(DateTime.Now.AddDays(-7)), job);
            writer.Write(0);
            session.Send(writer);
            return string.Format("{0}'s dojo records: best {1}, this week {2}, last week {3}", character.Name,
                null == best ? "none" : best.Floor + "F " + best.Seconds + "s", now, last);
        }

        private string WriteWeek(Writer writer, Character character, int week, int job)
        {
            Record record = recordList.Where(r => r.CharNo == character.No && r.Week == week).OrderByDescending(r => r.Floor).ThenBy(r => r.Seconds).FirstOrDefault();
            List<Record> ranked = null == record ? new List<Record>() : Rank(week, record.RankType, job);
            long rankNum = ranked.IndexOf(record);
            writer.Write(null == record);
            writer.Write(null == record ? 0L : record.Floor);
            writer.Write(null == record ? 0 : Packed(record));
            writer.Write(rankNum);
            writer.Write((long)ranked.Count);
            writer.Write(null == record ? 0 : (int)((rankNum + 1) * 100 / ranked.Count));
            writer.Write(null == record ? 0 : record.RankType);
            return null == record ? "none" : string.Format("{0}F {1}s, {2} of {3}", record.Floor, record.Seconds, rankNum + 1, ranked.Count);
        }

        /// <summary>
        /// The dojo's rewards (MulungDojoReward.csv, the server's own sheet): a row a rank of a rank
        /// type and job (index, rank type, job, rank), each with its two reward items (position,
        /// type, item, period, count).
        /// </summary>
        private string QA_SelectMurungRewardInfo(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_SelectMurungRewardInfo, World.ErrorUnknown, "no character in the field");
            }
            List<Dictionary<string, string>> rows = Sheet.Read("MulungDojoReward");
            List<string> rewardList = new List<string>();
            Writer writer = Session.Ack(Code.QA_SelectMurungRewardInfo);
            writer.Write(rows.Count);
            foreach (Dictionary<string, string> row in rows)
            {
                writer.Write(uint.Parse(row["Index"]));
                writer.Write(int.Parse(row["RankType"]));
                writer.Write(int.Parse(row["JobIndex"]));
                writer.Write(long.Parse(row["Rank"]));
                rewardList.Add(string.Format("rank type {0} rank {1}: {2}", row["RankType"], row["Rank"], WriteRewardItems(writer, row)));
            }
            session.Send(writer);
            return string.Format("{0} reads the dojo rewards: {1} ({2})", session.Character.Name, rows.Count, string.Join(", ", rewardList));
        }

        /// <summary>
        /// A reward row's two items (position, type, item, period, count); returns them as text.
        /// </summary>
        public static string WriteRewardItems(Writer writer, Dictionary<string, string> row)
        {
            List<string> itemList = new List<string>();
            for (int i = 0; i < 2; i++)
            {
                string item = "Item[" + i + "].";
                writer.Write(i);
                writer.Write((int)Enum.Parse<Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType>(row[item + "Type"]));
                writer.Write(int.Parse(row[item + "Key"]));
                writer.Write(long.Parse(row[item + "Period"]));
                writer.Write(int.Parse(row[item + "Value"]));
                if ("None" != row[item + "Type"])
                {
                    itemList.Add(row[item + "Key"] + " x" + row[item + "Value"]);
                }
            }
            return string.Join(" + ", itemList);
        }
    }
}
