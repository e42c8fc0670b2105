// Stands in for the game server's mini dungeon part (Logic.NProtocol.NState.NRun.NMiniDungeon): a
// character's daily entry tickets, the entry popup's opening, the entry that spends the PlayTime
// sheet's ticket cost and moves the character to its MonsterSet's start place, and the give-up that
// moves it back to Field01; in the dungeon, the buff shop's boosters bought for the account's cristals
// (the BuffBooster sheet's Cost); the revive popup's revive (QA_MinidungeonRevive) of a character
// slain there, where it lies, counted, with the run's time left.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.MiniDungeon;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class MiniDungeon : IPart
    {
        /// <summary>
        /// The tickets a character gets each day.
        /// </summary>
        private const int DailyTicket = 1;

        private class Entry
        {
            public DateTime Day;
            public int Ticket;
            public bool Inside;
            public DateTime End;
            public int DeadCount;
            public List<ushort> Boosters = new List<ushort>();
        }

        private Server server;
        private readonly Dictionary<Character, Entry> entries = new Dictionary<Character, Entry>();
        private readonly Dictionary<int, Dictionary<string, string>> playTimes = new Dictionary<int, Dictionary<string, string>>();
        private readonly Dictionary<string, Dictionary<string, string>> places = new Dictionary<string, Dictionary<string, string>>();
        private readonly List<Dictionary<string, string>> monsterSets;
        private readonly Dictionary<int, long> boosterCosts = new Dictionary<int, long>();

        public MiniDungeon()
        {
            foreach (Dictionary<string, string> row in Sheet.Read("PlayTime"))
            {
                playTimes[int.Parse(row["Index"])] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                places[row["Code"]] = row;
            }
            monsterSets = Sheet.Read("MonsterSet");
            foreach (Dictionary<string, string> row in Sheet.Read("BuffBooster"))
            {
                boosterCosts[int.Parse(row["Index"])] = long.Parse(row["Cost"]);
            }
        }

        public void Register(Server server)
        {
            server.Game(Code.QA_Open, QA_Open);
            server.Game(Code.QA_Enter, QA_Enter);
            server.Game(Code.CN_Giveup, CN_Giveup);
            server.Game(Code.QA_InGameBuyBuff, QA_InGameBuyBuff);
            server.Game(Code.QA_MinidungeonRevive, QA_MinidungeonRevive);
            this.server = server;
        }

        /// <summary>
        /// The character's entry, its tickets filled again on a new day.
        /// </summary>
        private Entry entryOf(Character character)
        {
            Entry entry;
            if (!entries.TryGetValue(character, out entry))
            {
                entry = new Entry();
                entries[character] = entry;
            }
            if (entry.Day != DateTime.Today)
            {
                entry.Day = DateTime.Today;
                entry.Ticket = DailyTicket;
            }
            return entry;
        }

        /// <summary>
        /// QA_Open as the client reads it: a new run, the minutes until the tickets are filled
        /// again, the tickets left, no play time running, the monster set shown.
        /// </summary>
        private string QA_Open(Session session, Reader reader)
        {
            Entry entry = entryOf(session.Character);
            int untilRefill = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMinutes;
            Writer writer = Session.Ack(Code.QA_Open);
            writer.Write(true);
            writer.Write(untilRefill);
            writer.Write(entry.Ticket);
            writer.Write(0);
            writer.Write(int.Parse(monsterSets[0]["Index"]));
            session.Send(writer);
            return string.Format("{0} opens the mini dungeon with {1} ticket(s)", session.Character.Name, entry.Ticket);
        }

        /// <summary>
        /// Spends the play time's tickets and moves the character to the monster set's start place
        /// (SN_WarpPlace, as a warp does); too few tickets are refused.
        /// </summary>
        private string QA_Enter(Session session, Reader reader)
        {
            int playTimeIndex, dummySetIndex, boosterCount, ticketItemIndex;
            bool useInvenTicket;
            reader.Read(out playTimeIndex);
            reader.Read(out dummySetIndex);
            reader.Read(out boosterCount);
            for (int i = 0; i < boosterCount; i++)
            {
                int booster;
                reader.Read(out booster);
            }
            reader.Read(out useInvenTicket);
            reader.Read(out ticketItemIndex);
            Character character = session.Character;
            Entry entry = entryOf(character);
            Dictionary<string, string> playTime;
            if (!playTimes.TryGetValue(playTimeIndex, out playTime))
            {
                return session.Refuse(Code.QA_Enter, World.ErrorUnknown, "no play time " + playTimeIndex);
            }
            int cost = int.Parse(playTime["Cost"]);
            if (entry.Ticket < cost)
            {
                return session.Refuse(Code.QA_Enter, World.ErrorUnknown, string.Format("{0} has {1} ticket(s), {2} needed", character.Name, entry.Ticket, cost));
            }
            entry.Ticket -= cost;
            Dictionary<string, string> monsterSet = monsterSets[0];
            Writer writer = Session.Ack(Code.QA_Enter);
            writer.Write(entry.Ticket);
            writer.Write(int.Parse(playTime["PlayMin"]) * 60);
            writer.Write(int.Parse(monsterSet["Index"]));
            session.Send(writer);

            entry.Inside = true;
            entry.End = DateTime.Now.AddMinutes(int.Parse(playTime["PlayMin"]));
            entry.DeadCount = 0;
            entry.Boosters.Clear();
            Dictionary<string, string> start = places[monsterSet["StartPlace"]];
            Field.MoveTo(session, start);
            return string.Format("{0} enters the mini dungeon for {1} min, {2} ticket(s) left, at place {3}", character.Name, playTime["PlayMin"], entry.Ticket, start["Index"]);
        }

        /// <summary>
        /// Leaves the dungeon: back to Field01, at its east place.
        /// </summary>
        private string CN_Giveup(Session session, Reader reader)
        {
            Character character = session.Character;
            Entry entry = entryOf(character);
            if (!entry.Inside)
            {
                return character.Name + " is in no mini dungeon";
            }
            entry.Inside = false;
            Dictionary<string, string> back = places["Field01_East"];
            Field.MoveTo(session, back);
            return string.Format("{0} leaves the mini dungeon to place {1}", character.Name, back["Index"]);
        }

        /// <summary>
        /// Sells the chosen boosters of the dungeon's buff shop for the account's cristals (the new
        /// sum sent as SN_UpdateCash) and answers with all the boosters of the run; more than the
        /// cristals held, or outside a dungeon, is refused.
        /// </summary>
        private string QA_InGameBuyBuff(Session session, Reader reader)
        {
            int count;
            reader.Read(out count);
            List<int> chosen = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index;
                reader.Read(out index);
                chosen.Add(index);
            }
            Character character = session.Character;
            Entry entry = entryOf(character);
            if (!entry.Inside)
            {
                return session.Refuse(Code.QA_InGameBuyBuff, World.ErrorUnknown, character.Name + " is in no mini dungeon");
            }
            long price = 0;
            foreach (int index in chosen)
            {
                long cost;
                if (!boosterCosts.TryGetValue(index, out cost) || entry.Boosters.Contains((ushort)index))
                {
                    return session.Refuse(Code.QA_InGameBuyBuff, World.ErrorUnknown, "no booster " + index + " to buy");
                }
                price += cost;
            }
            Account account = session.Account;
            if (account.Cash < price)
            {
                return session.Refuse(Code.QA_InGameBuyBuff, World.ErrorUnknown, string.Format("not enough cristals ({0} < {1})", account.Cash, price));
            }
            account.Cash -= price;
            Writer cash = new Writer(Logic.NProtocol.NCode.Game.Purchase.SN_UpdateCash);
            cash.Write(account.Cash);
            session.Send(cash);
            foreach (int index in chosen)
            {
                entry.Boosters.Add((ushort)index);
            }
            Writer writer = Session.Ack(Code.QA_InGameBuyBuff);
            writer.Write((uint)entry.Boosters.Count);
            foreach (ushort index in entry.Boosters)
            {
                writer.Write(index);
            }
            session.Send(writer);
            return string.Format("{0} buys booster(s) {1} for {2} cristals, cristals {3}", character.Name, string.Join(", ", chosen), price, account.Cash);
        }

        /// <summary>
        /// The revive popup's revive: the character slain in the dungeon stands again where it
        /// lies, its death counted, told the run's seconds left; one not dead there is refused.
        /// </summary>
        private string QA_MinidungeonRevive(Session session, Reader reader)
        {
            ulong tick;
            ushort terrain;
            int x;
            bool right, buffFreezer;
            reader.Read(out tick);
            reader.Read(out terrain);
            reader.Read(out x);
            reader.Read(out right);
            reader.Read(out buffFreezer);
            Character character = session.Character;
            Entry entry = entryOf(character);
            if (!entry.Inside)
            {
                return session.Refuse(Code.QA_MinidungeonRevive, World.ErrorUnknown, character.Name + " is in no mini dungeon");
            }
            if (!server.Part<Combat>().Revive(session))
            {
                return session.Refuse(Code.QA_MinidungeonRevive, World.ErrorUnknown, character.Name + " is not dead");
            }
            entry.DeadCount++;
            int remainSec = Math.Max(0, (int)(entry.End - DateTime.Now).TotalSeconds);
            Writer writer = Session.Ack(Code.QA_MinidungeonRevive);
            writer.Write(remainSec);
            session.Send(writer);
            return string.Format("{0} revives in the mini dungeon at {1}, died {2} time(s), {3} s left", character.Name, x, entry.DeadCount, remainSec);
        }
    }
}
