// Stands in for the game server's ranking part (Logic.NProtocol.NState.NRun.NRanking): the ranking of
// the characters of the world (every account's), by level, then experience, then age, as a whole or
// of one job; the open of the ranking window, a page from a rank, and the page around a character,
// each sent as its rows (SN_RankList) and the end of the page (SN_StartRendering); the open also
// sends the first places' characters and worn items for the window's detail; a submitted score kept.
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Ranking;

namespace GameServer.Parts
{
    public class Ranking : IPart
    {
        /// <summary>
        /// Rows a page holds (the client's Ranking.ScrollNextSearchCount).
        /// </summary>
        public const int PageCount = 50;

        /// <summary>
        /// How the client's list draws the page (NFunction.Ranking.SetRankingList): the first
        /// around the player, a next page, a previous page.
        /// </summary>
        private const ushort ScrollFirst = 0;
        private const ushort ScrollNext = 1;
        private const ushort ScrollPrevious = 2;

        private Server server;
        /// <summary>
        /// The last score and record each character submitted (QA_ScoreInsertUpdate, which the
        /// client expects no answer to); the ranking itself goes by level and experience.
        /// </summary>
        private readonly Dictionary<long, KeyValuePair<long, int>> scoreTree = new Dictionary<long, KeyValuePair<long, int>>();

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_Open, QA_Open);
            server.Game(Code.QA_SelectRangeFromIndex, QA_SelectRangeFromIndex);
            server.Game(Code.QA_SelectRangeFromCharNo, QA_SelectRangeFromCharNo);
            server.Game(Code.QA_ScoreInsertUpdate, QA_ScoreInsertUpdate);
        }

        private string QA_ScoreInsertUpdate(Session session, Reader reader)
        {
            long score;
            int record;
            reader.Read(out score);
            reader.Read(out record);
            if (null == session.Character)
            {
                return "no character in the field, nothing kept";
            }
            bool update = scoreTree.ContainsKey(session.Character.No);
            scoreTree[session.Character.No] = new KeyValuePair<long, int>(score, record);
            return string.Format("{0} {1} score {2}, record {3}", session.Character.Name, update ? "updates its" : "submits", score, record);
        }

        /// <summary>
        /// The characters of the world in rank order; job 0 is every job.
        /// </summary>
        private List<Character> rank(ushort jobType)
        {
            return server.World.AccountTree.Values
                .SelectMany(account => account.CharacterList)
                .Where(character => 0 == jobType || character.Job == jobType)
                .OrderByDescending(character => character.Level)
                .ThenByDescending(character => character.Experience)
                .ThenBy(character => character.No)
                .ToList();
        }

        /// <summary>
        /// The ranks first..last (clamped to the ranking) as SN_RankList rows, then the page's end
        /// with its scroll type and job; returns how many rows went.
        /// </summary>
        private int sendPage(Session session, List<Character> ranked, long first, long last, ushort scrollType, ushort jobType)
        {
            int count = 0;
            for (long rankNum = System.Math.Max(0, first); rankNum <= last && rankNum < ranked.Count; rankNum++)
            {
                Character character = ranked[(int)rankNum];
                Writer row = Session.Ack(Code.SN_RankList);
                row.Write((ulong)character.No);
                row.Write(rankNum);
                row.Write((ushort)rankNum);
                row.Write(character.Job);
                row.Write(character.Level);
                row.Write(character.Name);
                row.Write((int)character.Job);
                row.Write((int)character.Level);
                row.Write(string.Empty);      // guild name: the stand-in has no guilds
                session.Send(row);
                count++;
            }
            Writer end = Session.Ack(Code.SN_StartRendering);
            end.Write(scrollType);
            end.Write(jobType);
            session.Send(end);
            return count;
        }

        private string QA_Open(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return session.Refuse(Code.QA_Open, World.ErrorUnknown, "no character in the field");
            }
            session.Send(Session.Ack(Code.QA_Open));
            List<Character> ranked = rank(0);
            int count = sendPage(session, ranked, 0, PageCount - 1, ScrollFirst, 0);
            for (int rankNum = 0; rankNum < TopCount && rankNum < ranked.Count; rankNum++)
            {
                sendTop(session, ranked[rankNum], rankNum);
            }
            return string.Format("{0} opens the ranking: {1} of {2} ({3})", session.Character.Name, count, ranked.Count, names(ranked, 0, count));
        }

        /// <summary>
        /// The places of the ranking window's detail (NFunction.RankingPopup.RankAvatarLoad).
        /// </summary>
        public const int TopCount = 3;

        /// <summary>
        /// A character as Logic.NFeature.View reads it after its number (and handle or rank): its
        /// look, its guild's name, where it is, and whether it takes the asker's party, guild and
        /// friend invitations.
        /// </summary>
        public static void WriteView(Writer view, Character character, string guildName, bool inviteParty, bool inviteGuild, bool requestFriend)
        {
            view.Write(character.Name);
            view.Write(character.Job);
            view.Write(character.Level);
            view.Write(character.Gender);
            view.Write(character.LastLoginTime);   // logout time
            view.Write(character.Body);
            view.Write(character.Ear);
            view.Write(character.Face);
            view.Write(character.Hair);
            view.Write(character.HairColor);
            view.Write(character.LensColor);
            view.Write((ushort)0);                 // reserved
            view.Write((ushort)0);
            view.Write((ushort)0);
            view.Write(0);                         // league rank
            view.Write((ushort)0);                 // name tag: the default plate
            view.Write(guildName);                 // guild name, mark
            view.Write(0);
            for (int i = 0; i < 5; i++)
            {
                view.Write(0);                     // quick slots
            }
            view.Write(character.LastLoginTime);   // alive time
            view.Write(character.World);           // last world
            view.Write(0);                         // simple status: combat, health, mana
            view.Write(0);
            view.Write(0);
            view.Write((int)character.World);
            view.Write(inviteParty);
            view.Write(inviteGuild);
            view.Write(requestFriend);
        }

        /// <summary>
        /// One of the first places for the window's detail: its character as Logic.NFeature.View
        /// reads it (SN_RankCharView), then its worn items as SuitView reads them (SN_RankSuitView).
        /// </summary>
        private void sendTop(Session session, Character character, long rankNum)
        {
            Writer view = Session.Ack(Code.SN_RankCharView);
            view.Write((ulong)character.No);
            view.Write(rankNum);
            WriteView(view, character, string.Empty, false, false, false);
            session.Send(view);

            Writer suit = Session.Ack(Code.SN_RankSuitView);
            suit.Write((ulong)character.No);
            suit.Write(rankNum);
            suit.Write(character.Suit.Count);
            foreach (Item item in character.Suit)
            {
                suit.Write((int)item.Index);
            }
            suit.Write(0);                         // pets
            suit.Write(0);                         // jewel slots
            session.Send(suit);
        }

        /// <summary>
        /// A page from startRank: the next one below it (isUpScroll 0), the previous one above it
        /// (1), or the page that starts there (2).
        /// </summary>
        private string QA_SelectRangeFromIndex(Session session, Reader reader)
        {
            ushort searchType;
            ushort jobType;
            byte isUpScroll;
            long startRank;
            reader.Read(out searchType);
            reader.Read(out jobType);
            reader.Read(out isUpScroll);
            reader.Read(out startRank);
            session.Send(Session.Ack(Code.QA_SelectRangeFromIndex));
            List<Character> ranked = rank(jobType);
            long first;
            ushort scrollType = ScrollNext;
            if (0 == isUpScroll)
            {
                first = startRank + 1;
            }
            else if (1 == isUpScroll)
            {
                first = startRank - 1 - PageCount;
                scrollType = ScrollPrevious;
            }
            else
            {
                first = startRank;
            }
            long last = 1 == isUpScroll ? startRank - 1 : first + PageCount - 1;
            int count = sendPage(session, ranked, first, last, scrollType, jobType);
            return string.Format("job {0} from rank {1}: {2} of {3} ({4})", jobType, first + 1, count, ranked.Count, names(ranked, System.Math.Max(0, first), count));
        }

        /// <summary>
        /// The page around a character's rank in the job's ranking, drawn about its row.
        /// </summary>
        private string QA_SelectRangeFromCharNo(Session session, Reader reader)
        {
            ulong charNo;
            ushort jobType;
            reader.Read(out charNo);
            reader.Read(out jobType);
            List<Character> ranked = rank(jobType);
            int index = ranked.FindIndex(character => (ulong)character.No == charNo);
            if (0 > index)
            {
                return session.Refuse(Code.QA_SelectRangeFromCharNo, World.ErrorUnknown, "no character " + charNo + " of job " + jobType);
            }
            session.Send(Session.Ack(Code.QA_SelectRangeFromCharNo));
            long first = System.Math.Max(0, index - PageCount / 2);
            int count = sendPage(session, ranked, first, first + PageCount - 1, ScrollFirst, jobType);
            return string.Format("{0} is rank {1} of {2} in job {3}: {4} rows", ranked[index].Name, index + 1, ranked.Count, jobType, count);
        }

        private static string names(List<Character> ranked, long first, int count)
        {
            return string.Join(", ", ranked.Skip((int)first).Take(count).Select((character, i) => string.Format("{0}. {1} Lv{2} {3} exp", first + i + 1, character.Name, character.Level, character.Experience)));
        }
    }
}
