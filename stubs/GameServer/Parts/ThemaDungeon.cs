// Stands in for the game server's thema dungeon part (Logic.NProtocol.NState.NRun.NThemaDungeon) and
// the mulung dojo's weekly reward question of the root Logic packets: the quick contents' reward check
// (QA_MurungRewardConfirm), the dojo's opening with the character's dojo tickets (NUser.SN_UpdateTicket),
// its start for a ticket into the dojo's world (NWorld.SN_WarpPosition) and the return to where the
// character stood, and the run as the client asks for it in the dojo (SN_DungeonSerialize). A start
// without a ticket, at a level no mode of the dojo takes or of another dungeon is
// refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;
using RankingCode = Logic.NProtocol.NCode.Game.Ranking;
using UserCode = Logic.NProtocol.NCode.Game.User;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class ThemaDungeon : IPart
    {
        /// <summary>
        /// The dojo tickets a character gets each day (Ticket.Type.MulungDojo).
        /// </summary>
        public const int DojoTicketType = 5;
        public const int DojoTicketsADay = 1;

        /// <summary>
        /// A dojo of the ThemaDungeon and MulungDojo sheets: its world (the World row of the dojo's
        /// code) and the level range of its modes.
        /// </summary>
        private class Dojo
        {
            public ushort World;
            public List<int[]> Modes = new List<int[]>();
        }

        /// <summary>
        /// Where a character stood before it entered a dungeon, and the week of its dojo run.
        /// </summary>
        private class Return
        {
            public ushort World;
            public ushort Terrain;
            public int X;
            public bool Direction;
            public int Dungeon;
            public int Mode;
            public DateTime EndTime;
        }

        private readonly Dictionary<int, Dojo> dojos = new Dictionary<int, Dojo>();
        // The day and the tickets used that day, by character number.
        private readonly Dictionary<long, KeyValuePair<DateTime, int>> usedTree = new Dictionary<long, KeyValuePair<DateTime, int>>();
        private readonly Dictionary<long, Return> returnTree = new Dictionary<long, Return>();
        // The weeks of each character's dojo runs whose reward it has not taken.
        private readonly Dictionary<long, List<int>> runWeeks = new Dictionary<long, List<int>>();

        public void Register(Server server)
        {
            Dictionary<string, ushort> worlds = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                worlds[row["Code"]] = ushort.Parse(row["Index"]);
            }
            Dictionary<string, Dojo> modes = new Dictionary<string, Dojo>();
            foreach (Dictionary<string, string> row in Sheet.Read("MulungDojo"))
            {
                Dojo dojo = new Dojo();
                for (int i = 0; row.ContainsKey("Mode[" + i + "].MinLevel"); i++)
                {
                    string mode = "Mode[" + i + "].";
                    dojo.Modes.Add(new int[] { int.Parse(row[mode + "MinLevel"]), int.Parse(row[mode + "MaxLevel"]), int.Parse(row[mode + "TimeLimit"]) });
                }
                worlds.TryGetValue(row["Code"], out dojo.World);
                modes[row["Code"]] = dojo;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("ThemaDungeon"))
            {
                Dojo dojo;
                if ("MulungDojo" == row["DungeonType"] && modes.TryGetValue(row["MulungDojo"], out dojo))
                {
                    dojos[int.Parse(row["Index"])] = dojo;
                }
            }
            server.Game(RankingCode.QA_MurungRewardConfirm, QA_MurungRewardConfirm);
            server.Game(Code.QA_MulungDojoOpen, QA_MulungDojoOpen);
            server.Game(Code.QA_MulungDojoStart, QA_MulungDojoStart);
            server.Game(Code.QA_ReturnPosition, QA_ReturnPosition);
            server.Game(Code.CN_DungeonSerialize, CN_DungeonSerialize);
        }

        private static int Week(DateTime day)
        {
            return day.Year * 100 + ISOWeek.GetWeekOfYear(day);
        }

        /// <summary>
        /// Whether a week of the character's dojo runs has ended with its reward not yet taken.
        /// </summary>
        private string QA_MurungRewardConfirm(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return session.Refuse(RankingCode.QA_MurungRewardConfirm, World.ErrorUnknown, "no character in the field");
            }
            List<int> weeks;
            int thisWeek = Week(DateTime.Now);
            bool possible = runWeeks.TryGetValue(session.Character.No, out weeks) && weeks.Exists(week => week < thisWeek);
            Writer writer = Session.Ack(RankingCode.QA_MurungRewardConfirm);
            writer.Write(possible);
            session.Send(writer);
            return string.Format("{0} has {1} dojo reward to take", session.Character.Name, possible ? "a" : "no");
        }

        private int TicketsLeft(Character character)
        {
            KeyValuePair<DateTime, int> used;
            if (!usedTree.TryGetValue(character.No, out used) || used.Key != DateTime.Today)
            {
                return DojoTicketsADay;
            }
            return DojoTicketsADay - used.Value;
        }

        private static void SendTickets(Session session, int count)
        {
            Writer writer = new Writer(UserCode.SN_UpdateTicket);
            writer.Write(DojoTicketType);
            writer.Write(count);
            session.Send(writer);
        }

        /// <summary>
        /// The dojo's lobby opens with the character's tickets of the day.
        /// </summary>
        private string QA_MulungDojoOpen(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.QA_MulungDojoOpen, World.ErrorUnknown, "no character in the field");
            }
            int tickets = TicketsLeft(character);
            SendTickets(session, tickets);
            session.Send(Session.Ack(Code.QA_MulungDojoOpen));
            return string.Format("{0} opens the mulung dojo with {1} ticket(s)", character.Name, tickets);
        }

        /// <summary>
        /// A run costs a ticket; the character leaves its place for the dojo's world.
        /// </summary>
        private string QA_MulungDojoStart(Session session, Reader reader)
        {
            int index;
            reader.Read(out index);
            Character character = session.Character;
            Dojo dojo;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.QA_MulungDojoStart, World.ErrorUnknown, "no character in the field");
            }
            if (!dojos.TryGetValue(index, out dojo) || 0 == dojo.World)
            {
                return session.Refuse(Code.QA_MulungDojoStart, World.ErrorUnknown, "no mulung dojo " + index);
            }
            int mode = dojo.Modes.FindIndex(m => m[0] <= character.Level && character.Level <= m[1]);
            if (0 > mode)
            {
                return session.Refuse(Code.QA_MulungDojoStart, World.ErrorUnknown, string.Format("{0} at level {1} fits no mode of the dojo", character.Name, character.Level));
            }
            int tickets = TicketsLeft(character);
            if (0 >= tickets)
            {
                return session.Refuse(Code.QA_MulungDojoStart, World.ErrorUnknown, character.Name + " has no dojo ticket left");
            }
            usedTree[character.No] = new KeyValuePair<DateTime, int>(DateTime.Today, DojoTicketsADay - tickets + 1);
            SendTickets(session, tickets - 1);
            if (!runWeeks.ContainsKey(character.No))
            {
                runWeeks[character.No] = new List<int>();
            }
            runWeeks[character.No].Add(Week(DateTime.Now));
            session.Send(Session.Ack(Code.QA_MulungDojoStart));

            Return back = new Return();
            back.World = character.World;
            back.Terrain = character.Terrain;
            back.X = character.PositionX;
            back.Direction = character.DirectionX;
            back.Dungeon = index;
            back.Mode = mode;
            back.EndTime = DateTime.Now.AddSeconds(dojo.Modes[mode][2]);
            returnTree[character.No] = back;
            Warp(session, dojo.World, 1, 100, true);
            return string.Format("{0} enters mulung dojo {1} (world {2}), {3} ticket(s) left", character.Name, index, dojo.World, tickets - 1);
        }

        private static void Warp(Session session, ushort world, ushort terrain, int x, bool direction)
        {
            Character character = session.Character;
            character.Terrain = terrain;
            character.PositionX = x;
            character.TerrainOffset = x;
            character.DirectionX = direction;
            character.Moving = false;
            Writer writer = new Writer(WorldCode.SN_WarpPosition);
            writer.Write(direction);
            writer.Write(x);
            writer.Write(terrain);
            writer.Write(world);
            session.Send(writer);
        }

        /// <summary>
        /// The character leaves its dungeon for the place where it stood before.
        /// </summary>
        private string QA_ReturnPosition(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back))
            {
                return session.Refuse(Code.QA_ReturnPosition, World.ErrorUnknown, "not in a dungeon");
            }
            returnTree.Remove(character.No);
            session.Send(Session.Ack(Code.QA_ReturnPosition));
            Warp(session, back.World, back.Terrain, back.X, back.Direction);
            return string.Format("{0} returns to world {1} at {2}", character.Name, back.World, back.X);
        }

        /// <summary>
        /// The dojo run the character is in, as the client asks for it once in the dojo's world:
        /// the dungeon and mode, no auto hunt, the run's record so far, and the end of its time.
        /// </summary>
        private string CN_DungeonSerialize(Session session, Reader reader)
        {
            Character character = session.Character;
            Return run;
            if (null == character || !returnTree.TryGetValue(character.No, out run))
            {
                return "not in a dungeon";
            }
            Writer writer = new Writer(Code.SN_DungeonSerialize);
            writer.Write(run.Dungeon);
            writer.Write(run.Mode);
            writer.Write(false);
            writer.Write(0);                  // dojo coin, clear time and seconds, floors, ranking
            writer.Write(false);
            writer.Write(0);
            writer.Write(false);
            writer.Write(0);
            writer.Write(0);
            writer.Write(DateTime.MinValue);  // potion cool time
            writer.Write(DateTime.MinValue);
            writer.Write(true);
            writer.Write(run.EndTime);
            session.Send(writer);
            return string.Format("{0} is in mulung dojo {1} mode {2} until {3:HH:mm:ss}", character.Name, run.Dungeon, run.Mode, run.EndTime);
        }
    }
}
