// Stands in for the game server's mini dungeon part (Logic.NProtocol.NState.NRun.NMiniDungeon): a
// character's daily entry tickets, the entry popup's opening, the entry that spends the PlayTime
// sheet's ticket cost and moves the character to its MonsterSet's start place, and the give-up that
// moves it back to Field01; in the dungeon, the buff shop's boosters bought for the account's cristals
// (the BuffBooster sheet's Cost); the revive popup's revive (QA_MinidungeonRevive) of a character
// slain there, where it lies, counted, with the run's time left. The exit popup's go out (NWorld.CQ_Respawn,
// handed on by the expedition part) leaves for Field01 keeping the run, whose time runs on: the entry
// popup's opening then offers to continue it (QA_Open's start false), and the continue
// (QA_ContinueChallenge) takes the character back into the dungeon with the run's time left.
// Each kill in the run (handed on by the fights' part) tells the run's kills (SN_KillMonsterCount)
// and the experience they gave (SN_GainExp). A run in the dungeon past its play time (seen at the
// character's next request, its keep-alive ping at the latest) is over: the client gets its result
// (SN_Result: the run's deaths, damage dealt and experience, which of the character's best records of
// that play time it renews, and those records), and the result's confirm (CN_ResultConfirm) ends the
// run, the respawn that follows taking the character back to Field01. The server's --mini-dungeon-seconds N
// gives every run N seconds instead of its PlayTime row's minutes (a setting of this stand-in).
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

        /// <summary>
        /// The seconds of every run (--mini-dungeon-seconds), or 0 for its PlayTime row's minutes.
        /// </summary>
        public static int PlaySeconds;

        /// <summary>
        /// A best record of a play time, and a run's values in the same form.
        /// </summary>
        private class Score
        {
            public int Kills;
            public int Experience;
            public int Damage;
        }

        private class Entry
        {
            public DateTime Day;
            public int Ticket;
            public bool Inside;
            // Gone out of the dungeon with the run kept.
            public bool Out;
            public DateTime End;
            public int DeadCount;
            // The run's kills and the experience they gave.
            public int Kills;
            public int Experience;
            public List<ushort> Boosters = new List<ushort>();
            // The run's play time (its PlayTime row's minutes in seconds), the damage dealt before it.
            public int PlayTotalSec;
            public long DamageAtStart;
            // The run's result sent and not confirmed yet; confirmed, waiting for the respawn out.
            public bool Result;
            public bool Confirmed;
            // The character's best records, by play time in seconds.
            public Dictionary<int, Score> Best = new Dictionary<int, Score>();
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
            server.Game(Code.QA_ContinueChallenge, QA_ContinueChallenge);
            server.Game(Code.CN_ResultConfirm, CN_ResultConfirm);
            server.OnAfter(RunOver);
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
            int remainSec = entry.Out ? Math.Max(0, (int)(entry.End - DateTime.Now).TotalSeconds) : 0;
            Writer writer = Session.Ack(Code.QA_Open);
            writer.Write(0 == remainSec);
            writer.Write(untilRefill);
            writer.Write(entry.Ticket);
            writer.Write(remainSec);
            writer.Write(int.Parse(monsterSets[0]["Index"]));
            session.Send(writer);
            if (0 < remainSec)
            {
                return string.Format("{0} opens the mini dungeon to continue its run, {1} s left", session.Character.Name, remainSec);
            }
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
            int playSec = 0 < PlaySeconds ? PlaySeconds : int.Parse(playTime["PlayMin"]) * 60;
            Writer writer = Session.Ack(Code.QA_Enter);
            writer.Write(entry.Ticket);
            writer.Write(playSec);
            writer.Write(int.Parse(monsterSet["Index"]));
            session.Send(writer);

            entry.Inside = true;
            entry.Out = false;
            entry.End = DateTime.Now.AddSeconds(playSec);
            entry.PlayTotalSec = int.Parse(playTime["PlayMin"]) * 60;
            entry.DamageAtStart = damageOf(character);
            entry.Result = false;
            entry.Confirmed = false;
            entry.DeadCount = 0;
            entry.Kills = 0;
            entry.Experience = 0;
            entry.Boosters.Clear();
            Dictionary<string, string> start = places[monsterSet["StartPlace"]];
            Field.MoveTo(session, start);
            return string.Format("{0} enters the mini dungeon for {1} min, {2} ticket(s) left, at place {3}{4}", character.Name, playTime["PlayMin"], entry.Ticket, start["Index"],
                0 < PlaySeconds ? string.Format(", its time cut to {0} s", playSec) : "");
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
        /// The exit popup's go out (the respawn of one in the dungeon): back to Field01's east place
        /// with the run kept; after a result's confirm, back there with the run over; null for one
        /// not in a mini dungeon.
        /// </summary>
        public string GoOut(Session session)
        {
            Character character = session.Character;
            Entry entry = entryOf(character);
            if (entry.Confirmed)
            {
                entry.Confirmed = false;
                Dictionary<string, string> home = places["Field01_East"];
                Field.MoveTo(session, home);
                return string.Format("{0} leaves the mini dungeon after its result to place {1}", character.Name, home["Index"]);
            }
            if (!entry.Inside)
            {
                return null;
            }
            entry.Inside = false;
            entry.Out = true;
            Dictionary<string, string> back = places["Field01_East"];
            Field.MoveTo(session, back);
            return string.Format("{0} goes out of the mini dungeon to place {1}, its run kept, {2} s left", character.Name, back["Index"], Math.Max(0, (int)(entry.End - DateTime.Now).TotalSeconds));
        }

        /// <summary>
        /// The continue popup's confirm: the run kept goes on, the character back at the monster
        /// set's start place with the tickets, the run's seconds left, the set and the deaths so far;
        /// no run kept, or one whose time is over, is refused.
        /// </summary>
        private string QA_ContinueChallenge(Session session, Reader reader)
        {
            Character character = session.Character;
            Entry entry = entryOf(character);
            int remainSec = Math.Max(0, (int)(entry.End - DateTime.Now).TotalSeconds);
            if (!entry.Out || 0 == remainSec)
            {
                return session.Refuse(Code.QA_ContinueChallenge, World.ErrorUnknown, character.Name + " has no mini dungeon run to continue");
            }
            entry.Out = false;
            entry.Inside = true;
            Dictionary<string, string> monsterSet = monsterSets[0];
            Writer writer = Session.Ack(Code.QA_ContinueChallenge);
            writer.Write(entry.Ticket);
            writer.Write(remainSec);
            writer.Write(int.Parse(monsterSet["Index"]));
            writer.Write(entry.DeadCount);
            session.Send(writer);
            Dictionary<string, string> start = places[monsterSet["StartPlace"]];
            Field.MoveTo(session, start);
            return string.Format("{0} continues the mini dungeon, {1} s left, died {2} time(s), at place {3}", character.Name, remainSec, entry.DeadCount, start["Index"]);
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

        private long damageOf(Character character)
        {
            long dealt;
            return server.Part<Combat>().DamageTree.TryGetValue(character.No, out dealt) ? dealt : 0;
        }

        /// <summary>
        /// A run in the dungeon past its time is over, once: its values renew the character's best
        /// records of its play time where they are higher, and the client gets the result in the
        /// order MiniDungeon.Deserialize reads it (the stand-in's runs give no money, no buff bonus
        /// and no gear sets).
        /// </summary>
        private string RunOver(Session session, uint code)
        {
            Entry entry;
            Character character = session.Character;
            if (null == character || !entries.TryGetValue(character, out entry) || !entry.Inside || entry.Result || DateTime.Now < entry.End)
            {
                return null;
            }
            entry.Result = true;
            Score run = new Score { Kills = entry.Kills, Experience = entry.Experience, Damage = (int)(damageOf(character) - entry.DamageAtStart) };
            Score best;
            if (!entry.Best.TryGetValue(entry.PlayTotalSec, out best))
            {
                best = new Score();
                entry.Best[entry.PlayTotalSec] = best;
            }
            bool newKills = run.Kills > best.Kills, newExperience = run.Experience > best.Experience, newDamage = run.Damage > best.Damage;
            best.Kills = Math.Max(best.Kills, run.Kills);
            best.Experience = Math.Max(best.Experience, run.Experience);
            best.Damage = Math.Max(best.Damage, run.Damage);

            Writer writer = new Writer(Code.SN_Result);
            writer.Write(entry.PlayTotalSec);
            writer.Write(entry.DeadCount);
            writer.Write(run.Damage);
            writer.Write(run.Experience);
            writer.Write(0);                  // buff experience
            writer.Write(0);                  // money
            writer.Write(0);                  // buff money
            writer.Write(newKills);
            writer.Write(newExperience);
            writer.Write(false);              // buff experience
            writer.Write(false);              // money
            writer.Write(false);              // buff money
            writer.Write(newDamage);
            writer.Write((byte)0);            // gear sets
            writer.Write((byte)entry.Best.Count);
            foreach (KeyValuePair<int, Score> pair in entry.Best)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value.Kills);
                writer.Write(pair.Value.Experience);
                writer.Write(0);
                writer.Write(0);
                writer.Write(0);
                writer.Write(pair.Value.Damage);
            }
            session.Send(writer);
            return string.Format("{0}'s mini dungeon run of {1} min is over: {2} kill(s), {3} experience, {4} damage, died {5} time(s){6}",
                character.Name, entry.PlayTotalSec / 60, run.Kills, run.Experience, run.Damage, entry.DeadCount, newKills || newExperience || newDamage ? ", a new best" : "");
        }

        /// <summary>
        /// The result popup's confirm: the run is over (the respawn that follows takes the character
        /// out); one with no result is told nothing.
        /// </summary>
        private string CN_ResultConfirm(Session session, Reader reader)
        {
            Character character = session.Character;
            Entry entry = entryOf(character);
            if (!entry.Result)
            {
                return character.Name + " has no mini dungeon result to confirm";
            }
            entry.Result = false;
            entry.Inside = false;
            entry.Out = false;
            entry.Confirmed = true;
            return string.Format("{0} confirms the mini dungeon's result", character.Name);
        }

        /// <summary>
        /// A kill in the dungeon's run: its kills so far, all of the set's first monster (slot 0,
        /// none of the graded slot 1; SN_KillMonsterCount), and the experience they gave (SN_GainExp),
        /// each with the run's seconds left; "" for a killer in no run.
        /// </summary>
        internal string Kill(Character killer, int experience)
        {
            Entry entry;
            Session session = server.Sessions(EKind.Game).Find(s => s.Character == killer);
            if (!entries.TryGetValue(killer, out entry) || !entry.Inside || null == session)
            {
                return "";
            }
            entry.Kills++;
            entry.Experience += experience;
            int remainSec = Math.Max(0, (int)(entry.End - DateTime.Now).TotalSeconds);
            Writer count = new Writer(Code.SN_KillMonsterCount);
            count.Write(remainSec);
            count.Write(0);
            count.Write(entry.Kills);
            count.Write(1);
            count.Write(0);
            session.Send(count);
            Writer gain = new Writer(Code.SN_GainExp);
            gain.Write(remainSec);
            gain.Write(entry.Experience);
            gain.Write(0);
            session.Send(gain);
            return string.Format(", mini dungeon run {0} kill(s), {1} experience, {2} s left", entry.Kills, entry.Experience, remainSec);
        }
    }
}
