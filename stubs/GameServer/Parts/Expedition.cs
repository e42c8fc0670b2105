// Stands in for the game server's expedition part (Logic.NProtocol.NState.NRun.NExpedition): its
// expedition table (one boss, open every day all day, a normal and a hard mode with their level
// ranges, the wait room and start places of the Place sheet) sent with a character's entries left
// today; the creation of a room that moves the character into the wait room's world, the start that
// spends an entry and moves it into the expedition's world with its time limit, and the leaving
// (NWorld.CQ_Respawn from there; another respawn goes on to the mini dungeon part) back to where it stood; the run's ranking by the damage dealt since
// its start (the combat part's tally) and the potions drunk; a dead character's revive, free after the
// popup's countdown (the room's few) or at once for cristals (the normal mode's CashRevive row) or
// revive scrolls (the hard mode's row, its items off the bag); the run cleared
// once the monsters of its world are all slain (its notice and clear), else failed when its time is over. A level outside the mode's range or no
// entry left is refused. The master's private room opened to all (its start countdown, extended
// by the master) is told to those in it; another character's quick entry joins such a room of its
// mode on its channel, those in it told of each entry and leave, all of it starting together at the
// master's start or at the countdown's end. One in a room invites a friend or guild member of its
// channel, who accepts into the room or turns it down (the room told).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Expedition;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Expedition : IPart
    {
        public const string Version = "27800";
        public const int Index = 27801;
        public const int EntriesADay = 2;
        public const int ReviveCount = 3;
        public const int StartCountdown = 60;       // the client's Expedition.StartCountdown
        public const int MaxUser = 4;
        public const int ClearNoticeSeconds = 5;
        public const uint ErrorNoRoom = 0x10031092u;
        public const uint ErrorInRoom = 0x10031093u;
        public const uint ErrorLevel = 0x10031090u;
        public const uint ErrorNoEntry = 0x10031091u;

        /// <summary>
        /// A mode: its level range, time limit in minutes and boss name.
        /// </summary>
        private static readonly int[][] modes = { new[] { 1, 99, 1 }, new[] { 10, 99, 10 } };
        private static readonly string[] modeNames = { "Expedition_Boss01_Normal", "Expedition_Boss01_Hard" };
        // A mode's revive: the CashRevive row (cristals for the normal mode, revive scrolls for the hard one).
        private static readonly string[] reviveRows = { "Expedition01Revive", "Expedition01ItemRevive" };
        private readonly int[] reviveIndexes = new int[2];

        /// <summary>
        /// A character's room: the mode, where it stood before, whether the run has started.
        /// </summary>
        private class Room
        {
            public int Mode;
            public ushort World;
            public ushort Terrain;
            public int X;
            public bool Direction;
            public bool Started;
            public long DamageAtStart;
            public int Potions;
            public int RevivesLeft = ReviveCount;
            public DateTime EndTime;
            public bool TimeOver;
            public long Master;
            public bool Public;
            public DateTime StartBy;
            public List<uint> Monsters;
            public bool Cleared;
        }

        private Server server;

        private readonly Dictionary<long, Room> rooms = new Dictionary<long, Room>();
        private readonly Dictionary<long, KeyValuePair<DateTime, int>> usedTree = new Dictionary<long, KeyValuePair<DateTime, int>>();
        private readonly Dictionary<string, Dictionary<string, string>> places = new Dictionary<string, Dictionary<string, string>>();

        private readonly long reviveCost;
        private readonly ushort runWorld;

        public Expedition()
        {
            reviveCost = long.Parse(Sheet.Read("CashRevive").Find(row => "27801" == row["Index"])["CashReviveInfo[0].CristalCost"]);
            for (int mode = 0; mode < reviveRows.Length; mode++)
            {
                reviveIndexes[mode] = int.Parse(Sheet.Read("CashRevive").Find(row => reviveRows[mode] == row["Code"])["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                places[row["Code"]] = row;
            }
            runWorld = ushort.Parse(Sheet.Read("World").Find(row => places["Expedition01_Start"]["World"] == row["Code"])["Index"]);
        }

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_Info, QA_Info);
            server.Game(Code.QA_Create, QA_Create);
            server.Game(Code.QA_Start, QA_Start);
            server.Game(WorldCode.CN_MultiBossGauge, CN_MultiBossGauge);
            server.Game(WorldCode.CN_SumHPGauge, CN_SumHPGauge);
            server.Game(Code.QA_RankingOpen, QA_RankingOpen);
            server.Game(Code.QA_Revive, QA_Revive);
            server.Game(Code.QA_ReviveCash, QA_ReviveCash);
            server.Game(Code.QA_ReviveItem, QA_ReviveItem);
            server.OnAfter((session, code) => potion(session, code));
            server.OnAfter((session, code) => timeOver(session));
            server.OnAfter((session, code) => clear(session));
            server.Game(Code.CN_TimeLimitRefresh, CN_TimeLimitRefresh);
            server.Game(Code.CN_RoomChange, CN_RoomChange);
            server.Game(Code.CN_TimeExtend, CN_TimeExtend);
            server.Game(Code.QA_QuickEnter, QA_QuickEnter);
            server.Game(Code.QA_InviteFriend, QA_InviteFriend);
            server.Game(Code.QA_InviteGuilder, QA_InviteGuilder);
            server.Game(Code.QA_Accept, QA_Accept);
            server.Game(Code.CN_Refuse, CN_Refuse);
            server.OnAfter((session, code) => publicStart(session));
        }

        /// <summary>
        /// Those in the room of the master.
        /// </summary>
        private List<Session> members(long master)
        {
            return server.Sessions(EKind.Game).FindAll(other => null != other.Character && rooms.ContainsKey(other.Character.No) && master == rooms[other.Character.No].Master);
        }

        /// <summary>
        /// The master's private room waiting for its start, else null.
        /// </summary>
        private Room waitingRoom(Character character)
        {
            Room room;
            return rooms.TryGetValue(character.No, out room) && character.No == room.Master && !room.Started ? room : null;
        }

        /// <summary>
        /// The master opens its private room to all: its start is counted down, and those in it
        /// see the public room.
        /// </summary>
        private string CN_RoomChange(Session session, Reader reader)
        {
            Room room = waitingRoom(session.Character);
            if (null == room || room.Public)
            {
                return session.Character.Name + " has no private expedition room of its own to open";
            }
            room.Public = true;
            room.StartBy = DateTime.Now.AddSeconds(StartCountdown);
            List<Session> inRoom = members(room.Master);
            inRoom.ForEach(member => member.Send(new Writer(Code.SN_RoomChange)));
            return string.Format("{0} opens its expedition room to all ({1} in it), start in {2} s", session.Character.Name, inRoom.Count, StartCountdown);
        }

        /// <summary>
        /// The master puts the public room's start off by the countdown: those in it count down the
        /// seconds left.
        /// </summary>
        private string CN_TimeExtend(Session session, Reader reader)
        {
            Room room = waitingRoom(session.Character);
            if (null == room || !room.Public)
            {
                return session.Character.Name + " has no public expedition room of its own to extend";
            }
            room.StartBy = room.StartBy.AddSeconds(StartCountdown);
            uint left = (uint)Math.Max(0, (room.StartBy - DateTime.Now).TotalSeconds);
            foreach (Session member in members(room.Master))
            {
                Writer writer = new Writer(Code.SN_TimeExtend);
                writer.Write(left);
                member.Send(writer);
            }
            return string.Format("{0} puts its expedition's start off by {1} s: {2} s left", session.Character.Name, StartCountdown, left);
        }

        private int entriesLeft(Character character)
        {
            KeyValuePair<DateTime, int> used;
            if (usedTree.TryGetValue(character.No, out used) && used.Key == DateTime.Today)
            {
                return EntriesADay - used.Value;
            }
            return EntriesADay;
        }

        /// <summary>
        /// The expedition table, as NTable.NDynamic.Expedition.Deserialize reads it after its flag.
        /// </summary>
        private void writeTable(Writer writer)
        {
            writer.Write(Version);
            writer.Write(1u);
            writer.Write(Index);
            writer.Write(true);
            writer.Write(new DateTime(2020, 1, 1));
            writer.Write("ExpeditionBoss01Big");
            writer.Write("ExpeditionBoss01Small");
            writer.Write("Expedition_Boss01");
            writer.Write(7);
            for (int day = 0; day < 7; day++)
            {
                writer.Write(day);
                writer.Write(1);
                writer.Write(0);        // hour, minute, packed start and end, minutes
                writer.Write(0);
                writer.Write(0);
                writer.Write(235900);
                writer.Write(1439);
            }
            writer.Write(modes.Length);
            for (int mode = 0; mode < modes.Length; mode++)
            {
                writer.Write(mode);
                writer.Write(modes[mode][2]);
                writer.Write(modes[mode][0]);
                writer.Write(modes[mode][1]);
                writer.Write(MaxUser);
                writer.Write("ExpeditionMode" + mode);
                writer.Write(modeNames[mode]);
                writer.Write("Expedition_Boss01_Desc");
                writer.Write(int.Parse(places["Expedition01Wait_Start"]["Index"]));
                writer.Write(int.Parse(places["Expedition01_Start"]["Index"]));
                writer.Write(reviveIndexes[mode]);
                writer.Write(1);
                writer.Write("Expedition_Boss01_Drop");
                writer.Write(0);
            }
        }

        /// <summary>
        /// The table (only when the client's cached version differs) and the entries left.
        /// </summary>
        private string QA_Info(Session session, Reader reader)
        {
            string version;
            reader.Read(out version);
            Writer writer = Session.Ack(Code.QA_Info);
            bool send = version != Version;
            writer.Write(send);
            if (send)
            {
                writeTable(writer);
            }
            int left = entriesLeft(session.Character);
            writer.Write(1u);
            writer.Write(Index);
            writer.Write(left);
            writer.Write(false);
            session.Send(writer);
            return string.Format("{0} opens the expedition ({1}), {2} entries left", session.Character.Name, send ? "table sent" : "table kept", left);
        }

        /// <summary>
        /// Opens a private room of the mode, its master the character, in the wait room's world.
        /// </summary>
        private string QA_Create(Session session, Reader reader)
        {
            int index, mode;
            reader.Read(out index);
            reader.Read(out mode);
            Character character = session.Character;
            if (Index != index || mode < 0 || modes.Length <= mode)
            {
                return session.Refuse(Code.QA_Create, World.ErrorUnknown, "no expedition " + index + " mode " + mode);
            }
            if (character.Level < modes[mode][0] || modes[mode][1] < character.Level)
            {
                return session.Refuse(Code.QA_Create, ErrorLevel, string.Format("{0} of level {1} is not of mode {2}'s levels {3}~{4}", character.Name, character.Level, mode, modes[mode][0], modes[mode][1]));
            }
            if (0 >= entriesLeft(character))
            {
                return session.Refuse(Code.QA_Create, ErrorNoEntry, character.Name + " has no expedition entry left today");
            }
            Room room = new Room { Master = character.No, Mode = mode, World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX };
            rooms[character.No] = room;
            Writer writer = Session.Ack(Code.QA_Create);
            writer.Write(index);
            writer.Write(mode);
            writer.Write(1);
            writer.Write(false);
            writer.Write(ReviveCount);
            session.Send(writer);
            Dictionary<string, string> wait = places["Expedition01Wait_Start"];
            Field.MoveTo(session, wait);
            return string.Format("{0} creates an expedition room of mode {1}, at place {2}", character.Name, mode, wait["Index"]);
        }

        /// <summary>
        /// The master starts the run: each in its room spends an entry and moves to the start place,
        /// the time limit shown.
        /// </summary>
        private string QA_Start(Session session, Reader reader)
        {
            Room room = waitingRoom(session.Character);
            if (null == room)
            {
                return session.Character.Name + " has no expedition room to start";
            }
            return start(room);
        }

        private string start(Room master)
        {
            List<string> lines = new List<string>();
            Dictionary<string, string> place = places["Expedition01_Start"];
            foreach (Session member in members(master.Master))
            {
                Character character = member.Character;
                Room room = rooms[character.No];
                int left = entriesLeft(character) - 1;
                usedTree[character.No] = new KeyValuePair<DateTime, int>(DateTime.Today, EntriesADay - left);
                room.Started = true;
                room.DamageAtStart = damageOf(character);
                Field.MoveTo(member, place);
                room.EndTime = DateTime.Now.AddMinutes(modes[room.Mode][2]);
                Writer limit = new Writer(Code.SN_TimeLimitOpen);
                limit.Write(room.EndTime);
                member.Send(limit);
                lines.Add(string.Format("{0} starts the expedition at place {1} for {2} min, {3} entries left", character.Name, place["Index"], modes[room.Mode][2], left));
            }
            return string.Join("; ", lines);
        }

        /// <summary>
        /// A public room's countdown is over (seen at the next request of one in it): the run starts.
        /// </summary>
        private string publicStart(Session session)
        {
            Room room, master;
            if (null == session.Character || !rooms.TryGetValue(session.Character.No, out room) || !rooms.TryGetValue(room.Master, out master)
                || !master.Public || master.Started || DateTime.Now < master.StartBy)
            {
                return null;
            }
            return "the public room's countdown is over: " + start(master);
        }

        /// <summary>
        /// Joins a public room of the expedition's mode on the character's channel that waits for its
        /// start with a place free, as one of it, in the wait room's world; those in it are told. A
        /// level outside the mode's range, no entry left or no such room is refused.
        /// </summary>
        private string QA_QuickEnter(Session session, Reader reader)
        {
            int index, mode;
            bool useAway;
            reader.Read(out index);
            reader.Read(out mode);
            reader.Read(out useAway);
            Character character = session.Character;
            if (Index != index || mode < 0 || modes.Length <= mode)
            {
                return session.Refuse(Code.QA_QuickEnter, World.ErrorUnknown, "no expedition " + index + " mode " + mode);
            }
            if (character.Level < modes[mode][0] || modes[mode][1] < character.Level)
            {
                return session.Refuse(Code.QA_QuickEnter, ErrorLevel, string.Format("{0} of level {1} is not of mode {2}'s levels {3}~{4}", character.Name, character.Level, mode, modes[mode][0], modes[mode][1]));
            }
            if (0 >= entriesLeft(character))
            {
                return session.Refuse(Code.QA_QuickEnter, ErrorNoEntry, character.Name + " has no expedition entry left today");
            }
            Session found = server.Sessions(EKind.Game).Find(other => null != other.Character && other.Channel == session.Channel && null != waitingRoom(other.Character)
                && rooms[other.Character.No].Public && mode == rooms[other.Character.No].Mode && members(other.Character.No).Count < MaxUser && !rooms.ContainsKey(character.No));
            if (null == found)
            {
                return session.Refuse(Code.QA_QuickEnter, ErrorNoRoom, "no public expedition room of mode " + mode + " for " + character.Name + " to join");
            }
            long master = found.Character.No;
            List<Session> others = members(master);
            rooms[character.No] = new Room { Master = master, Mode = mode, World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX };
            Writer writer = Session.Ack(Code.QA_QuickEnter);
            writer.Write(false);
            writer.Write(index);
            writer.Write(mode);
            writer.Write(master);
            writer.Write(others.Count + 1);
            writer.Write(false);
            writer.Write(ReviveCount);
            session.Send(writer);
            foreach (Session other in others)
            {
                Writer enter = new Writer(Code.SN_EnterMessage);
                enter.Write(character.Name);
                enter.Write(others.Count + 1);
                other.Send(enter);
            }
            Dictionary<string, string> wait = places["Expedition01Wait_Start"];
            Field.MoveTo(session, wait);
            return string.Format("{0} joins {1}'s public expedition room of mode {2} ({3} in it), at place {4}", character.Name, found.Character.Name, mode, others.Count + 1, wait["Index"]);
        }

        /// <summary>
        /// Leaving the wait room or the expedition: back where the character stood before (the
        /// elite part hands on a respawn that is not its own).
        /// </summary>
        public string CQ_Respawn(Session session, Reader reader)
        {
            Character character = session.Character;
            Room room;
            if (!rooms.TryGetValue(character.No, out room))
            {
                return server.Part<MiniDungeon>().GoOut(session) ?? character.Name + " is in no expedition";
            }
            rooms.Remove(character.No);
            List<Session> rest = members(room.Master);
            if (!room.Started && 0 < rest.Count)
            {
                leave(character, room, rest);
            }
            character.Terrain = room.Terrain;
            character.PositionX = room.X;
            character.TerrainOffset = room.X;
            character.DirectionX = room.Direction;
            character.Moving = false;
            Writer writer = new Writer(WorldCode.SN_WarpPosition);
            writer.Write(room.Direction);
            writer.Write(room.X);
            writer.Write(room.Terrain);
            writer.Write(room.World);
            session.Send(writer);
            return string.Format("{0} leaves the expedition to world {1} at {2}", character.Name, room.World, room.X);
        }

        /// <summary>
        /// One in a waiting room invites a friend (or a guild member) of the channel: unless the one
        /// invited is away or in a room already (its error, with its name), it is sent the
        /// invitation with the table, the room (its master's number) and the channel.
        /// </summary>
        private string QA_InviteFriend(Session session, Reader reader)
        {
            ulong charNo;
            string charName;
            reader.Read(out charNo);
            reader.Read(out charName);
            return invite(session, Code.QA_InviteFriend, charNo, charName);
        }

        private string QA_InviteGuilder(Session session, Reader reader)
        {
            ulong guildNo, charNo;
            string charName;
            reader.Read(out guildNo);
            reader.Read(out charNo);
            reader.Read(out charName);
            return invite(session, Code.QA_InviteGuilder, charNo, charName);
        }

        private string invite(Session session, uint code, ulong charNo, string charName)
        {
            Character character = session.Character;
            Room room;
            if (!rooms.TryGetValue(character.No, out room) || room.Started)
            {
                return session.Refuse(code, World.ErrorUnknown, character.Name + " is in no expedition room to invite to");
            }
            Session invited = server.Sessions(EKind.Game).Find(other => null != other.Character && (ulong)other.Character.No == charNo && other.Channel == session.Channel);
            uint error = null == invited ? World.ErrorUnknown : rooms.ContainsKey(invited.Character.No) ? ErrorInRoom : 0u;
            Writer writer = Session.Ack(code);
            writer.Write(error);
            writer.Write(charName);
            session.Send(writer);
            if (0 != error)
            {
                return string.Format("{0} cannot invite {1}: {2}", character.Name, charName, null == invited ? "not playing here" : "in an expedition room");
            }
            Writer notice = new Writer(Code.SN_Invite);
            notice.Write(true);
            writeTable(notice);
            notice.Write((ulong)character.No);
            notice.Write(character.Name);
            notice.Write(room.Master);
            notice.Write(Index);
            notice.Write(room.Mode);
            notice.Write(session.Channel.InfraIndex);
            invited.Send(notice);
            return string.Format("{0} invites {1} into {2}'s expedition room of mode {3}", character.Name, charName, nameOf(room.Master), room.Mode);
        }

        private string nameOf(long charNo)
        {
            Session found = server.Sessions(EKind.Game).Find(other => null != other.Character && charNo == other.Character.No);
            return null == found ? charNo.ToString() : found.Character.Name;
        }

        /// <summary>
        /// An invitation accepted: the room of that master, waiting for its start with a place free,
        /// takes the character in as one of it, in the wait room's world, those in it told; a room
        /// gone or started, or a level outside its mode's range or no entry left, is refused.
        /// </summary>
        private string QA_Accept(Session session, Reader reader)
        {
            ushort infraIndex;
            long master;
            reader.Read(out infraIndex);
            reader.Read(out master);
            Character character = session.Character;
            Room room;
            if (!rooms.TryGetValue(master, out room) || master != room.Master || room.Started || rooms.ContainsKey(character.No) || members(master).Count >= MaxUser)
            {
                return session.Refuse(Code.QA_Accept, ErrorNoRoom, "no expedition room of " + master + " for " + character.Name + " to join");
            }
            if (character.Level < modes[room.Mode][0] || modes[room.Mode][1] < character.Level)
            {
                return session.Refuse(Code.QA_Accept, ErrorLevel, string.Format("{0} of level {1} is not of mode {2}'s levels", character.Name, character.Level, room.Mode));
            }
            if (0 >= entriesLeft(character))
            {
                return session.Refuse(Code.QA_Accept, ErrorNoEntry, character.Name + " has no expedition entry left today");
            }
            List<Session> others = members(master);
            rooms[character.No] = new Room { Master = master, Mode = room.Mode, World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX };
            Writer writer = Session.Ack(Code.QA_Accept);
            writer.Write(false);
            writer.Write(false);
            writer.Write((ulong)master);
            writer.Write(Index);
            writer.Write(room.Mode);
            writer.Write(others.Count + 1);
            writer.Write(false);
            writer.Write(ReviveCount);
            session.Send(writer);
            foreach (Session other in others)
            {
                Writer enter = new Writer(Code.SN_EnterMessage);
                enter.Write(character.Name);
                enter.Write(others.Count + 1);
                other.Send(enter);
            }
            Dictionary<string, string> wait = places["Expedition01Wait_Start"];
            Field.MoveTo(session, wait);
            return string.Format("{0} accepts, joins {1}'s expedition room of mode {2} ({3} in it), at place {4}", character.Name, nameOf(master), room.Mode, others.Count + 1, wait["Index"]);
        }

        /// <summary>
        /// An invitation turned down: those in the room are told who.
        /// </summary>
        private string CN_Refuse(Session session, Reader reader)
        {
            ushort infraIndex;
            long master;
            reader.Read(out infraIndex);
            reader.Read(out master);
            List<Session> inRoom = members(master);
            foreach (Session member in inRoom)
            {
                Writer writer = new Writer(Code.SN_Refuse);
                writer.Write(session.Character.Name);
                member.Send(writer);
            }
            return string.Format("{0} turns down the invitation into {1}'s expedition room, {2} told", session.Character.Name, nameOf(master), inRoom.Count);
        }

        /// <summary>
        /// One leaves a wait room: the rest are told, and the first of them is master after a master.
        /// </summary>
        private void leave(Character character, Room room, List<Session> rest)
        {
            long master = room.Master;
            if (character.No == master)
            {
                master = rest[0].Character.No;
                rooms[master].Public = room.Public;
                rooms[master].StartBy = room.StartBy;
                rest.ForEach(member => rooms[member.Character.No].Master = master);
            }
            foreach (Session member in rest)
            {
                Writer writer = new Writer(Code.SN_LeaveMessage);
                writer.Write(master);
                writer.Write(character.Name);
                writer.Write(rest.Count);
                member.Send(writer);
            }
        }

        /// <summary>
        /// Past the run's time limit (seen at the character's next request, its keep-alive ping at
        /// the latest), the run has failed: the client is told once and leaves from its popup.
        /// </summary>
        private string timeOver(Session session)
        {
            Room room;
            if (null == session.Character || !rooms.TryGetValue(session.Character.No, out room) || !room.Started || room.TimeOver || room.Cleared || DateTime.Now < room.EndTime)
            {
                return null;
            }
            room.TimeOver = true;
            session.Send(new Writer(Code.SN_TimeOver));
            return session.Character.Name + "'s expedition time is over";
        }

        /// <summary>
        /// The run's monsters (those standing in its world when the character is first seen there)
        /// all slain before its time is over, the run is cleared: the client is told so (the
        /// notice's Expedition_AllMonster_Killed, shown for ClearNoticeSeconds) and of the clear,
        /// with no mailbox unlocked (no reward is mailed here).
        /// </summary>
        private string clear(Session session)
        {
            Room room;
            Character character = session.Character;
            if (null == character || !rooms.TryGetValue(character.No, out room) || !room.Started || room.TimeOver || room.Cleared
                || character.World != runWorld)
            {
                return null;
            }
            List<uint> standing = server.Part<Combat>().Handles(session.Channel, character.World);
            if (null == room.Monsters)
            {
                room.Monsters = 0 < standing.Count ? standing : null;
                return null;
            }
            if (room.Monsters.Exists(handle => standing.Contains(handle)))
            {
                return null;
            }
            room.Cleared = true;
            Writer notify = new Writer(Code.SN_ExpeditionNotify);
            notify.Write(ClearNoticeSeconds);
            notify.Write("Expedition_AllMonster_Killed");
            notify.Write(0);
            notify.Write(0);
            notify.Write(modeNames[room.Mode]);
            session.Send(notify);
            Writer cleared = new Writer(Code.SN_ExpeditionClear);
            cleared.Write(0);
            session.Send(cleared);
            return string.Format("{0} has slain the expedition's {1} monster(s): cleared", character.Name, room.Monsters.Count);
        }

        /// <summary>
        /// The client's timer, closed, asks for the run's end again.
        /// </summary>
        private string CN_TimeLimitRefresh(Session session, Reader reader)
        {
            Room room;
            if (!rooms.TryGetValue(session.Character.No, out room) || !room.Started)
            {
                return session.Character.Name + " is in no expedition run";
            }
            Writer limit = new Writer(Code.SN_TimeLimitOpen);
            limit.Write(room.EndTime);
            session.Send(limit);
            return string.Format("{0}'s expedition ends at {1:HH:mm:ss}", session.Character.Name, room.EndTime);
        }

        private long damageOf(Character character)
        {
            long dealt;
            return server.Part<Combat>().DamageTree.TryGetValue(character.No, out dealt) ? dealt : 0;
        }

        /// <summary>
        /// A potion drunk in a started expedition counts for its ranking.
        /// </summary>
        private string potion(Session session, uint code)
        {
            Room room;
            if (Logic.NProtocol.NCode.Game.Item.CQ_UsePotion != code || null == session.Character || !rooms.TryGetValue(session.Character.No, out room) || !room.Started)
            {
                return null;
            }
            room.Potions++;
            return string.Format("{0} has drunk {1} potion(s) in the expedition", session.Character.Name, room.Potions);
        }

        /// <summary>
        /// The run's ranking: those in the expedition's rooms with the damage they dealt since its
        /// start and the potions they drank; outside a started run, an error.
        /// </summary>
        private string QA_RankingOpen(Session session, Reader reader)
        {
            Character character = session.Character;
            Room own;
            Writer writer = Session.Ack(Code.QA_RankingOpen);
            if (!rooms.TryGetValue(character.No, out own) || !own.Started)
            {
                writer.Write(true);
                session.Send(writer);
                return character.Name + " is in no expedition run to rank";
            }
            List<Session> runners = server.Sessions(EKind.Game).FindAll(other => null != other.Character && rooms.ContainsKey(other.Character.No) && rooms[other.Character.No].Started);
            writer.Write(false);
            writer.Write(runners.Count);
            List<string> lines = new List<string>();
            foreach (Session runner in runners)
            {
                Room room = rooms[runner.Character.No];
                long damage = damageOf(runner.Character) - room.DamageAtStart;
                writer.Write(runner.Character.No);
                writer.Write(runner.Character.Name);
                writer.Write(damage);
                writer.Write(room.Potions);
                lines.Add(string.Format("{0} damage {1} potions {2}", runner.Character.Name, damage, room.Potions));
            }
            session.Send(writer);
            return string.Format("{0} opens the expedition ranking: {1}", character.Name, string.Join(", ", lines));
        }

        /// <summary>
        /// The revive popup's countdown ran out: the character dead in a started run stands again
        /// for one of the room's free revives.
        /// </summary>
        private string QA_Revive(Session session, Reader reader)
        {
            bool buffFreezer;
            reader.Read(out buffFreezer);
            Character character = session.Character;
            Room room;
            if (!rooms.TryGetValue(character.No, out room) || !room.Started || 0 >= room.RevivesLeft)
            {
                return session.Refuse(Code.QA_Revive, World.ErrorUnknown, character.Name + " has no expedition revive left");
            }
            if (!server.Part<Combat>().Revive(session))
            {
                return session.Refuse(Code.QA_Revive, World.ErrorUnknown, character.Name + " is not dead");
            }
            room.RevivesLeft--;
            Writer writer = Session.Ack(Code.QA_Revive);
            writer.Write(true);
            writer.Write(room.RevivesLeft);
            session.Send(writer);
            return string.Format("{0} revives in the expedition, {1} free revive(s) left", character.Name, room.RevivesLeft);
        }

        /// <summary>
        /// The revive popup's revive: the character dead in a started run stands again at once for
        /// the CashRevive row's cristals; fewer cristals are refused.
        /// </summary>
        private string QA_ReviveCash(Session session, Reader reader)
        {
            bool buffFreezer;
            reader.Read(out buffFreezer);
            Character character = session.Character;
            Account account = session.Account;
            Room room;
            if (!rooms.TryGetValue(character.No, out room) || !room.Started)
            {
                return session.Refuse(Code.QA_ReviveCash, World.ErrorUnknown, character.Name + " is in no expedition run");
            }
            if (account.Cash < reviveCost)
            {
                return session.Refuse(Code.QA_ReviveCash, World.ErrorUnknown, string.Format("not enough cristals ({0} < {1})", account.Cash, reviveCost));
            }
            if (!server.Part<Combat>().Revive(session))
            {
                return session.Refuse(Code.QA_ReviveCash, World.ErrorUnknown, character.Name + " is not dead");
            }
            account.Cash -= reviveCost;
            Writer cash = new Writer(Logic.NProtocol.NCode.Game.Purchase.SN_UpdateCash);
            cash.Write(account.Cash);
            session.Send(cash);
            session.Send(Session.Ack(Code.QA_ReviveCash));
            return string.Format("{0} revives in the expedition for {1} cristals, cristals {2}", character.Name, reviveCost, account.Cash);
        }

        /// <summary>
        /// The revive popup's revive in a mode whose revive takes items: the character dead in a
        /// started run stands again at once for the row's revive scrolls (or its hyper item), off
        /// the bag; fewer of them are refused.
        /// </summary>
        private string QA_ReviveItem(Session session, Reader reader)
        {
            bool buffFreezer, useHyper;
            reader.Read(out buffFreezer);
            reader.Read(out useHyper);
            Character character = session.Character;
            Room room;
            Combat.ItemRevive revive;
            if (!rooms.TryGetValue(character.No, out room) || !room.Started || !server.Part<Combat>().ItemReviveTree.TryGetValue(reviveRows[room.Mode], out revive)
                || (useHyper && 0 == revive.Hyper))
            {
                return session.Refuse(Code.QA_ReviveItem, World.ErrorUnknown, character.Name + " has no revive by items in an expedition run");
            }
            return server.Part<Combat>().ReviveByItems(session, Code.QA_ReviveItem, useHyper ? revive.Hyper : revive.Item, revive.Cost, "in the expedition");
        }

        /// <summary>
        /// The expedition's boss has no gauge of several bosses, nor one of their summed health.
        /// </summary>
        private string CN_MultiBossGauge(Session session, Reader reader)
        {
            Writer writer = new Writer(WorldCode.SN_MultiBossGauge);
            writer.Write(false);
            session.Send(writer);
            return "no multi boss gauge";
        }

        private string CN_SumHPGauge(Session session, Reader reader)
        {
            Writer writer = new Writer(WorldCode.SN_SumHPGauge);
            writer.Write(false);
            session.Send(writer);
            return "no summed health gauge";
        }
    }
}
