// Stands in for the game server's thema dungeon part (Logic.NProtocol.NState.NRun.NThemaDungeon) and
// the mulung dojo's weekly reward question of the root Logic packets: the quick contents' reward check
// (QA_MurungRewardConfirm); the quest dungeon's entry screen (QA_QuestDungeonOpen) and its private wait
// room (QA_QuestDungeonCreate, for a mode the level enters, left by QA_ReturnPosition) or the quick enter into
// a public one of that mode (QA_QuestDungeonQuickEnter, the first to wait its master, those in it told), its start
// (QA_QuestDungeonStart, a public room's master taking those in it along) into the dungeon's world (the World row of its QuestDungeon row's code) for a
// run of QuestRunSeconds, its state there (SN_DungeonSerialize), the kill count of the run
// (SN_KillNotify, after each attack that slays one of the world's Arrange monsters) and the return; the daily dungeon's and the mulung dojo's opening with the character's
// tickets of the day (NUser.SN_UpdateTicket), their start for a ticket into the dungeon's world
// (NWorld.SN_WarpPosition), the run as the client asks for it there (SN_DungeonSerialize; a daily dungeon's timer then issued by SN_DailyDungeonStart) and the
// return to where the character stood (a dojo run's end is kept by the weekly ranking). A start without a ticket, at a level no mode of the dungeon
// takes, or of a dungeon of another kind is refused. One slain in a quest dungeon's run revives where it
// lies for the revive items of its QuestDungeon row's CashRevive row (QA_ThemaDungeonItemRevive).
using System;
using System.Collections.Generic;
using System.Globalization;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;
using RankingCode = Logic.NProtocol.NCode.Game.Ranking;
using SkillCode = Logic.NProtocol.NCode.Game.Skill;
using UserCode = Logic.NProtocol.NCode.Game.User;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public partial class ThemaDungeon : IPart
    {
        /// <summary>
        /// The tickets a character gets each day for a kind of dungeon (Ticket.Type: 4 the daily
        /// dungeon, 5 the mulung dojo), and how long a daily dungeon's run lasts (its sheets hold no
        /// time limit).
        /// </summary>
        public const int DailyTicketType = 4;
        public const int DojoTicketType = 5;
        public const int TicketsADay = 1;
        public const int DailyRunSeconds = 600;
        // How long a quest dungeon's run lasts (its sheet holds no time limit either).
        public const int QuestRunSeconds = 600;

        /// <summary>
        /// A dungeon of the ThemaDungeon sheet with the row of its type's sheet: its world (the
        /// World row of that row's code), and its modes' level ranges and time limits.
        /// </summary>
        private class Dojo
        {
            public string Type;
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
            public string Type;
            public DateTime StartTime;
            public DateTime EndTime;
            // A quest dungeon's run started from its wait room, and its killer's kills before it.
            public bool Run;
            public int Kills;
            public int Shown;
            // A daily dungeon run's timer, issued by SN_DailyDungeonStart once the client is in its world.
            public bool Timer;
            // A dojo run's bag count at the last request, and its time over told.
            public int BagCount;
            public bool Over;
            // A quest dungeon's public wait room (the quick enter's) and the character number of its master.
            public bool Public;
            public long Master;
        }

        private readonly Dictionary<int, Dojo> dojos = new Dictionary<int, Dojo>();
        // The day and the tickets used that day, by character number.
        private readonly Dictionary<KeyValuePair<long, int>, KeyValuePair<DateTime, int>> usedTree = new Dictionary<KeyValuePair<long, int>, KeyValuePair<DateTime, int>>();
        private readonly Dictionary<long, Return> returnTree = new Dictionary<long, Return>();
        // The weeks of each character's dojo runs whose reward it has not taken.
        private readonly Dictionary<long, List<int>> runWeeks = new Dictionary<long, List<int>>();
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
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
                    dojo.Modes.Add(new int[] { int.Parse(row[mode + "MinLevel"]), int.Parse(row[mode + "MaxLevel"]), int.Parse(row[mode + "TimeLimit"]), int.Parse(row[mode + "PotionCoolTimeSecond"]) });
                }
                worlds.TryGetValue(row["Code"], out dojo.World);
                modes["MulungDojo" + row["Code"]] = dojo;
            }
            Dictionary<string, Dictionary<string, string>> dailyModes = new Dictionary<string, Dictionary<string, string>>();
            foreach (Dictionary<string, string> row in Sheet.Read("DailyDungeonMode"))
            {
                dailyModes[row["Code"]] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("DailyDungeon"))
            {
                Dojo dungeon = new Dojo();
                for (int i = 0; row.ContainsKey("Mode[" + i + "].Code") && dailyModes.ContainsKey(row["Mode[" + i + "].Code"]); i++)
                {
                    Dictionary<string, string> mode = dailyModes[row["Mode[" + i + "].Code"]];
                    dungeon.Modes.Add(new int[] { int.Parse(mode["MinLevel"]), int.Parse(mode["MaxLevel"]), DailyRunSeconds });
                }
                worlds.TryGetValue(row["Code"], out dungeon.World);
                modes["DailyDungeon" + row["Code"]] = dungeon;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("ThemaDungeon"))
            {
                Dojo dojo;
                string type = row["DungeonType"];
                if (row.ContainsKey(type) && modes.TryGetValue(type + row[type], out dojo))
                {
                    dojo.Type = type;
                    dojos[int.Parse(row["Index"])] = dojo;
                }
            }
            server.Game(Code.QA_DailyDungeonOpen, QA_DailyDungeonOpen);
            server.Game(Code.QA_DailyDungeonStart, QA_DailyDungeonStart);
            server.Game(RankingCode.QA_MurungRewardConfirm, QA_MurungRewardConfirm);
            server.Game(Code.QA_MulungDojoOpen, QA_MulungDojoOpen);
            server.Game(Code.QA_MulungDojoStart, QA_MulungDojoStart);
            server.Game(Code.QA_ReturnPosition, QA_ReturnPosition);
            server.Game(Code.CN_DungeonSerialize, CN_DungeonSerialize);
            server.Game(Code.QA_QuestDungeonOpen, QA_QuestDungeonOpen);
            server.Game(Code.QA_QuestDungeonCreate, QA_QuestDungeonCreate);
            server.Game(Code.QA_QuestDungeonStart, QA_QuestDungeonStart);
            server.Game(Code.QA_QuestDungeonQuickEnter, QA_QuestDungeonQuickEnter);
            server.Game(Code.QA_ThemaDungeonItemRevive, QA_ItemRevive);
            server.OnAfter(After);
            foreach (Dictionary<string, string> row in Sheet.Read("Arrange"))
            {
                ushort world;
                if (worlds.TryGetValue(row["World"], out world))
                {
                    arranged[world] = (arranged.TryGetValue(world, out int count) ? count : 0) + 1;
                }
            }
            RegisterQuiz(server, worlds);
            RegisterPyramid(server, worlds);
            RegisterDojo(server);
            foreach (Dictionary<string, string> row in Sheet.Read("QuestDungeon"))
            {
                List<int> levels = new List<int>();
                List<int> maxUsers = new List<int>();
                for (int i = 0; row.ContainsKey("Mode[" + i + "].MinLevel"); i++)
                {
                    levels.Add(int.Parse(row["Mode[" + i + "].MinLevel"]));
                    maxUsers.Add(int.Parse(row["Mode[" + i + "].MaxUser"]));
                }
                questModes[row["Code"]] = levels;
                questMaxUsers[row["Code"]] = maxUsers;
                questCashRevives[row["Code"]] = row["CashReviveCode"];
            }
            foreach (Dictionary<string, string> row in Sheet.Read("ThemaDungeon"))
            {
                if ("QuestDungeon" == row["DungeonType"] && questModes.ContainsKey(row["QuestDungeon"]))
                {
                    questDungeons[int.Parse(row["Index"])] = questModes[row["QuestDungeon"]];
                    questMaxUsers[row["Index"]] = questMaxUsers[row["QuestDungeon"]];
                    worlds.TryGetValue(row["QuestDungeon"], out ushort world);
                    questWorlds[int.Parse(row["Index"])] = world;
                    questCashRevives[row["Index"]] = questCashRevives[row["QuestDungeon"]];
                }
            }
        }

        // The quest dungeons of the ThemaDungeon sheet: each mode's entry level (QuestDungeon sheet).
        private readonly Dictionary<string, List<int>> questModes = new Dictionary<string, List<int>>();
        private readonly Dictionary<int, List<int>> questDungeons = new Dictionary<int, List<int>>();
        // Each mode's most characters in a wait room (by its QuestDungeon code, and by its index).
        private readonly Dictionary<string, List<int>> questMaxUsers = new Dictionary<string, List<int>>();
        // Each quest dungeon's world, and the monsters the Arrange sheet stands in each world.
        private readonly Dictionary<int, ushort> questWorlds = new Dictionary<int, ushort>();
        // Each quest dungeon's CashRevive row (by its QuestDungeon code, and by its index).
        private readonly Dictionary<string, string> questCashRevives = new Dictionary<string, string>();

        /// <summary>
        /// The revive limit popup's revive of one slain in a quest dungeon's run: for the revive
        /// items (the hyper ones when asked) of its QuestDungeon row's CashRevive row, as the combat
        /// part takes them; one not in a run, or a dungeon without a revive by items, is refused.
        /// </summary>
        private string QA_ItemRevive(Session session, Reader reader)
        {
            ulong tick;
            ushort terrain;
            int x;
            bool right;
            bool buffFreezer;
            bool useHyper;
            reader.Read(out tick);
            reader.Read(out terrain);
            reader.Read(out x);
            reader.Read(out right);
            reader.Read(out buffFreezer);
            reader.Read(out useHyper);
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back) || "QuestDungeon" != back.Type || !back.Run)
            {
                return session.Refuse(Code.QA_ThemaDungeonItemRevive, World.ErrorUnknown, "not in a quest dungeon's run");
            }
            Combat combat = server.Part<Combat>();
            Combat.ItemRevive revive;
            if (!combat.ItemReviveTree.TryGetValue(questCashRevives[back.Dungeon.ToString()], out revive) || (useHyper && 0 == revive.Hyper))
            {
                return session.Refuse(Code.QA_ThemaDungeonItemRevive, World.ErrorUnknown, string.Format("quest dungeon {0} has no revive by items", back.Dungeon));
            }
            return combat.ReviveByItems(session, Code.QA_ThemaDungeonItemRevive, useHyper ? revive.Hyper : revive.Item, revive.Cost, string.Format("in quest dungeon {0} at {1}", back.Dungeon, x));
        }
        private readonly Dictionary<ushort, int> arranged = new Dictionary<ushort, int>();

        /// <summary>
        /// The master of a quest dungeon's wait room starts the run: the character leaves its place
        /// for the dungeon's world until the run's time is over.
        /// </summary>
        private string QA_QuestDungeonStart(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back) || "QuestDungeon" != back.Type || back.Run)
            {
                return session.Refuse(Code.QA_QuestDungeonStart, World.ErrorUnknown, "not in a quest dungeon's wait room");
            }
            ushort world = questWorlds[back.Dungeon];
            if (0 == world)
            {
                return session.Refuse(Code.QA_QuestDungeonStart, World.ErrorUnknown, string.Format("quest dungeon {0} has no world", back.Dungeon));
            }
            session.Send(Session.Ack(Code.QA_QuestDungeonStart));
            // A public room's master takes those who wait in its room along.
            List<Session> members = server.Sessions(EKind.Game).FindAll(other => other == session || (back.Public && null != other.Character && returnTree.TryGetValue(other.Character.No, out Return each)
                && "QuestDungeon" == each.Type && each.Public && !each.Run && character.No == each.Master));
            foreach (Session member in members)
            {
                Return run = returnTree[member.Character.No];
                run.Run = true;
                run.Kills = Kills(member.Character);
                run.StartTime = DateTime.Now;
                run.EndTime = run.StartTime.AddSeconds(QuestRunSeconds);
                Warp(member, world, 1, 100, true);
            }
            return string.Format("{0} starts quest dungeon {1} mode {2} (world {3}) for {4} s{5}", character.Name, back.Dungeon, back.Mode, world, QuestRunSeconds,
                1 < members.Count ? string.Format(", {0} in its room along", members.Count) : "");
        }

        private int Kills(Character character)
        {
            return server.Part<Combat>().KillTree.TryGetValue(character.No, out int kills) ? kills : 0;
        }

        /// <summary>
        /// After an attack of a character on a quest dungeon's run that slew a monster, its kill
        /// count of the run out of the world's monsters.
        /// </summary>
        private string After(Session session, uint code)
        {
            Character character = session.Character;
            Return run;
            if (SkillCode.CN_UseBase != code || null == character || !returnTree.TryGetValue(character.No, out run) || !run.Run)
            {
                return null;
            }
            int kills = Kills(character) - run.Kills;
            int max;
            arranged.TryGetValue(questWorlds[run.Dungeon], out max);
            if (kills == run.Shown)
            {
                return null;
            }
            run.Shown = kills;
            Writer writer = new Writer(Code.SN_KillNotify);
            writer.Write(kills);
            writer.Write(max);
            session.Send(writer);
            return string.Format("{0} has slain {1} / {2} in quest dungeon {3}", character.Name, kills, max, run.Dungeon);
        }

        /// <summary>
        /// A private wait room of a quest dungeon's mode that the character's level enters; the
        /// character stays where it stands until the run (its exit asks to return there).
        /// </summary>
        private string QA_QuestDungeonCreate(Session session, Reader reader)
        {
            int index;
            int mode;
            reader.Read(out index);
            reader.Read(out mode);
            Character character = session.Character;
            List<int> levels;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.QA_QuestDungeonCreate, World.ErrorUnknown, "no character in the field");
            }
            if (!questDungeons.TryGetValue(index, out levels) || mode < 0 || mode >= levels.Count)
            {
                return session.Refuse(Code.QA_QuestDungeonCreate, World.ErrorUnknown, string.Format("no quest dungeon {0} mode {1}", index, mode));
            }
            if (character.Level < levels[mode])
            {
                return session.Refuse(Code.QA_QuestDungeonCreate, World.ErrorUnknown, string.Format("{0} at level {1} is below quest dungeon {2} mode {3}'s level {4}", character.Name, character.Level, index, mode, levels[mode]));
            }
            Return back = new Return();
            back.World = character.World;
            back.Terrain = character.Terrain;
            back.X = character.PositionX;
            back.Direction = character.DirectionX;
            back.Dungeon = index;
            back.Mode = mode;
            back.Type = "QuestDungeon";
            back.StartTime = DateTime.Now;
            returnTree[character.No] = back;
            Writer writer = Session.Ack(Code.QA_QuestDungeonCreate);
            writer.Write(index);
            writer.Write(mode);
            writer.Write(0);                  // difficulty
            session.Send(writer);
            return string.Format("{0} creates a wait room of quest dungeon {1} mode {2}", character.Name, index, mode);
        }

        /// <summary>
        /// The quick enter into a public wait room of a quest dungeon's mode that the character's
        /// level enters: it joins the room of that mode whose master waits there with a place free
        /// (those in it are told), or the first to wait is the master of a new one; it stays where it
        /// stands until the run.
        /// </summary>
        private string QA_QuestDungeonQuickEnter(Session session, Reader reader)
        {
            int index;
            int mode;
            bool useAway;
            reader.Read(out index);
            reader.Read(out mode);
            reader.Read(out useAway);
            Character character = session.Character;
            List<int> levels;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.QA_QuestDungeonQuickEnter, World.ErrorUnknown, "no character in the field");
            }
            if (!questDungeons.TryGetValue(index, out levels) || mode < 0 || mode >= levels.Count)
            {
                return session.Refuse(Code.QA_QuestDungeonQuickEnter, World.ErrorUnknown, string.Format("no quest dungeon {0} mode {1}", index, mode));
            }
            if (character.Level < levels[mode])
            {
                return session.Refuse(Code.QA_QuestDungeonQuickEnter, World.ErrorUnknown, string.Format("{0} at level {1} is below quest dungeon {2} mode {3}'s level {4}", character.Name, character.Level, index, mode, levels[mode]));
            }
            List<Session> others = null;
            long master = character.No;
            foreach (KeyValuePair<long, Return> waiting in returnTree)
            {
                Return room = waiting.Value;
                if ("QuestDungeon" != room.Type || !room.Public || room.Run || waiting.Key != room.Master || index != room.Dungeon || mode != room.Mode)
                {
                    continue;
                }
                List<Session> members = server.Sessions(EKind.Game).FindAll(other => null != other.Character && returnTree.TryGetValue(other.Character.No, out Return each)
                    && "QuestDungeon" == each.Type && each.Public && !each.Run && waiting.Key == each.Master);
                if (members.Count < questMaxUsers[index.ToString()][mode])
                {
                    master = waiting.Key;
                    others = members;
                    break;
                }
            }
            others = others ?? new List<Session>();
            returnTree[character.No] = new Return { World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX,
                Dungeon = index, Mode = mode, Type = "QuestDungeon", StartTime = DateTime.Now, Public = true, Master = master };
            Writer writer = Session.Ack(Code.QA_QuestDungeonQuickEnter);
            writer.Write(false);              // not away
            writer.Write(index);
            writer.Write(mode);
            writer.Write(master);
            writer.Write(others.Count + 1);
            writer.Write(false);              // auto hunt
            session.Send(writer);
            foreach (Session other in others)
            {
                Writer enter = new Writer(Code.SN_EnterMessage);
                enter.Write(character.Name);
                enter.Write(others.Count + 1);
                other.Send(enter);
            }
            return string.Format("{0} quick enters quest dungeon {1} mode {2}: public room, {3}, {4} in it", character.Name, index, mode,
                0 == others.Count ? "its master" : "joining " + (others.Find(other => master == other.Character.No)?.Character.Name ?? "another") + "'s", others.Count + 1);
        }

        /// <summary>
        /// The quest dungeon's entry screen opens for a character in the field.
        /// </summary>
        private string QA_QuestDungeonOpen(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.QA_QuestDungeonOpen, World.ErrorUnknown, "no character in the field");
            }
            session.Send(Session.Ack(Code.QA_QuestDungeonOpen));
            return string.Format("{0} opens the quest dungeon at level {1}", character.Name, character.Level);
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

        private int TicketsLeft(Character character, int type)
        {
            KeyValuePair<DateTime, int> used;
            if (!usedTree.TryGetValue(new KeyValuePair<long, int>(character.No, type), out used) || used.Key != DateTime.Today)
            {
                return TicketsADay;
            }
            return TicketsADay - used.Value;
        }

        private static void SendTickets(Session session, int type, int count)
        {
            Writer writer = new Writer(UserCode.SN_UpdateTicket);
            writer.Write(type);
            writer.Write(count);
            session.Send(writer);
        }

        /// <summary>
        /// The dojo's lobby opens with the character's tickets of the day.
        /// </summary>
        private string QA_MulungDojoOpen(Session session, Reader reader)
        {
            return Open(session, Code.QA_MulungDojoOpen, DojoTicketType, "the mulung dojo");
        }

        private string QA_DailyDungeonOpen(Session session, Reader reader)
        {
            return Open(session, Code.QA_DailyDungeonOpen, DailyTicketType, "the daily dungeon");
        }

        private string Open(Session session, uint code, int ticketType, string what)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(code, World.ErrorUnknown, "no character in the field");
            }
            int tickets = TicketsLeft(character, ticketType);
            SendTickets(session, ticketType, tickets);
            session.Send(Session.Ack(code));
            return string.Format("{0} opens {1} with {2} ticket(s)", character.Name, what, tickets);
        }

        /// <summary>
        /// A run costs a ticket; the character leaves its place for the dojo's world.
        /// </summary>
        private string QA_MulungDojoStart(Session session, Reader reader)
        {
            return Start(session, reader, Code.QA_MulungDojoStart, "MulungDojo", DojoTicketType);
        }

        private string QA_DailyDungeonStart(Session session, Reader reader)
        {
            return Start(session, reader, Code.QA_DailyDungeonStart, "DailyDungeon", DailyTicketType);
        }

        private string Start(Session session, Reader reader, uint code, string type, int ticketType)
        {
            int index;
            reader.Read(out index);
            Character character = session.Character;
            Dojo dojo;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(code, World.ErrorUnknown, "no character in the field");
            }
            if (!dojos.TryGetValue(index, out dojo) || type != dojo.Type || 0 == dojo.World)
            {
                return session.Refuse(code, World.ErrorUnknown, string.Format("no {0} {1}", type, index));
            }
            int mode = dojo.Modes.FindIndex(m => m[0] <= character.Level && character.Level <= m[1]);
            if (0 > mode)
            {
                return session.Refuse(code, World.ErrorUnknown, string.Format("{0} at level {1} fits no mode of {2} {3}", character.Name, character.Level, type, index));
            }
            int tickets = TicketsLeft(character, ticketType);
            if (0 >= tickets)
            {
                return session.Refuse(code, World.ErrorUnknown, string.Format("{0} has no {1} ticket left", character.Name, type));
            }
            usedTree[new KeyValuePair<long, int>(character.No, ticketType)] = new KeyValuePair<DateTime, int>(DateTime.Today, TicketsADay - tickets + 1);
            SendTickets(session, ticketType, tickets - 1);
            if (DojoTicketType == ticketType)
            {
                if (!runWeeks.ContainsKey(character.No))
                {
                    runWeeks[character.No] = new List<int>();
                }
                runWeeks[character.No].Add(Week(DateTime.Now));
            }
            session.Send(Session.Ack(code));

            Return back = new Return();
            back.World = character.World;
            back.Terrain = character.Terrain;
            back.X = character.PositionX;
            back.Direction = character.DirectionX;
            back.Dungeon = index;
            back.Mode = mode;
            back.Type = type;
            back.StartTime = DateTime.Now;
            back.EndTime = back.StartTime.AddSeconds(dojo.Modes[mode][2]);
            back.BagCount = BagCount(character);
            returnTree[character.No] = back;
            Warp(session, dojo.World, 1, 100, true);
            return string.Format("{0} enters {1} {2} (world {3}), {4} ticket(s) left", character.Name, type, index, dojo.World, tickets - 1);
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
            quizTree.Remove(character.No);
            pyramidTree.Remove(character.No);
            if ("MulungDojo" == back.Type && !back.Over)
            {
                // The dojo's weekly ranking keeps the run: the stand-in's runs clear no floor.
                keepDojoRun(character, back, (int)(DateTime.Now - back.StartTime).TotalSeconds);
            }
            session.Send(Session.Ack(Code.QA_ReturnPosition));
            if (("QuestDungeon" == back.Type && !back.Run) || ("NetPyramid" == back.Type && pyramidWorld != character.World))
            {
                // A quest dungeon's or net pyramid's wait room is left where the character stands.
                return string.Format("{0} leaves the wait room of {1} {2}", character.Name, "QuestDungeon" == back.Type ? "quest dungeon" : "net pyramid", back.Dungeon);
            }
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
            if ("QuestDungeon" == run.Type)
            {
                int max;
                arranged.TryGetValue(questWorlds[run.Dungeon], out max);
                writer.Write(true);           // the run's end, its kills, the dungeon's panel and not the main one
                writer.Write(run.EndTime);
                writer.Write(run.Shown);
                writer.Write(max);
                writer.Write(true);
                writer.Write(false);
                session.Send(writer);
                return string.Format("{0} is in quest dungeon {1} mode {2} until {3:HH:mm:ss}, {4} / {5} slain", character.Name, run.Dungeon, run.Mode, run.EndTime, run.Shown, max);
            }
            if ("NetPyramid" == run.Type)
            {
                return SerializePyramid(session, writer, run);
            }
            if ("QuizDungeon" == run.Type)
            {
                return SerializeQuiz(session, writer, run);
            }
            if ("DailyDungeon" == run.Type)
            {
                // The client's SN_DailyDungeonStart says the server turns the run's timer on with that
                // push only: the run's state comes without it the first time, then the push issues it.
                bool issue = !run.Timer;
                writer.Write(run.Timer);
                writer.Write(run.StartTime);
                writer.Write(run.EndTime);
                session.Send(writer);
                if (issue)
                {
                    run.Timer = true;
                    Writer start = new Writer(Code.SN_DailyDungeonStart);
                    start.Write(run.StartTime);
                    start.Write(run.EndTime);
                    session.Send(start);
                }
                return string.Format("{0} is in daily dungeon {1} mode {2} until {3:HH:mm:ss}{4}", character.Name, run.Dungeon, run.Mode, run.EndTime, issue ? ", its timer issued (SN_DailyDungeonStart)" : "");
            }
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
