// Stands in for the game server's elite dungeon part (Logic.NProtocol.NState.NRun.NElite): the
// lobby's opening (CQ_OpenElite, answered by SA_OpenElite) with the character's elite tickets of the
// day and those its elite ticket items added (NUser.SN_UpdateTicket, the ticket of type 1 that the lobby reads); a private room created for
// a dungeon of the Elite sheet (CQ_Create: SA_Create names the place of its wait room's world, where
// the client takes the character), refused below the dungeon's level; and the return from the wait
// room to where the character stood (CQ_ReturnPosition: SA_ReturnPosition, NWorld.SN_WarpPosition);
// the room's start (CQ_Start, answered by SA_Start) for a ticket of the day into the dungeon's world,
// refused without one, with the dungeon's map state on entry (SN_MapInfo), and the leave from the
// dungeon (NWorld.CQ_Respawn there) back to where the character stood (another respawn goes on to
// the expedition part). The quick enter (CQ_QuickEnter: SA_QuickEnter) takes the character into the
// wait room's world with a public room of the dungeon, its master the first who waits there, those
// waiting told who entered (SN_QuickEnter), counting down its wait, which the master extends once
// (CQ_TimeExtend: SA_TimeExtend, the wait left with the entry's extension added); a private room's
// master opens it to all (CQ_RoomChange: SA_RoomChange with the public room's wait). A room's master
// invites a friend or a guild member who plays (CQ_InviteFriend: SA_InviteFriend, CQ_InviteGuilder:
// SA_InviteGuilder; the one invited told by SN_Invite of the room, its master's handle), who refuses (CN_Refuse: SN_Refuse to the master) or accepts (CQ_Accept:
// SA_Accept, into the room's wait room as a member). One slain in the dungeon's world revives where it
// lies for the revive items of the dungeon's CashRevive row (CQ_ItemRevive: SA_ItemRevive).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Elite;
using UserCode = Logic.NProtocol.NCode.Game.User;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Elite : IPart
    {
        /// <summary>
        /// The elite tickets (Ticket.Type 1) a character gets each day.
        /// </summary>
        public const int TicketType = 1;
        public const int TicketsADay = 1;

        private Server server;

        /// <summary>
        /// A dungeon of the Elite sheet: its level and the place where its wait room's world starts.
        /// </summary>
        private class Dungeon
        {
            public int MinLevel;
            public ushort WaitPlace;
            public ushort WaitWorld;
            public ushort World;
            public string CashRevive;
            // The dungeon world's free revives (the World sheet's ReviveCount) and its warps' indexes.
            public int ReviveCount;
            public List<int> Warps = new List<int>();
        }

        /// <summary>
        /// Where a character in a wait room stood before.
        /// </summary>
        private class Return
        {
            public ushort World;
            public ushort Terrain;
            public int X;
            public bool Direction;
            public int Dungeon;
            // A public room's: whether the character is its master, the end of its wait, and
            // whether the entry's extension is used.
            public bool Public;
            public bool Master;
            public DateTime WaitEnd;
            public bool Extended;
        }

        /// <summary>
        /// A public room's wait, and what its extension adds, in seconds.
        /// </summary>
        public const int PublicWait = 30;
        public const int ExtendWait = 30;

        private readonly Dictionary<int, Dungeon> dungeonTree = new Dictionary<int, Dungeon>();
        private readonly Dictionary<long, Return> returnTree = new Dictionary<long, Return>();
        // The day and the tickets used that day, by character number.
        private readonly Dictionary<long, KeyValuePair<DateTime, int>> usedTree = new Dictionary<long, KeyValuePair<DateTime, int>>();
        // The characters in a dungeon's world.
        private readonly HashSet<long> runSet = new HashSet<long>();

        public void Register(Server server)
        {
            this.server = server;
            Dictionary<string, ushort> worlds = new Dictionary<string, ushort>();
            Dictionary<string, int> revives = new Dictionary<string, int>();
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                worlds[row["Code"]] = ushort.Parse(row["Index"]);
                int revive;
                revives[row["Code"]] = int.TryParse(row["ReviveCount"], out revive) ? revive : 0;
            }
            // The first place of each world.
            Dictionary<string, Dictionary<string, string>> places = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> placeWorlds = new Dictionary<string, string>();
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                placeWorlds[row["Code"]] = row["World"];
                if (!places.ContainsKey(row["World"]))
                {
                    places[row["World"]] = row;
                }
            }
            List<Dictionary<string, string>> warps = Sheet.Read("Warp");
            foreach (Dictionary<string, string> row in Sheet.Read("Elite"))
            {
                Dictionary<string, string> place;
                if (places.TryGetValue(row["WaitRoom"], out place))
                {
                    Dungeon dungeon = new Dungeon { MinLevel = int.Parse(row["MinLevel"]), WaitPlace = ushort.Parse(place["Index"]), WaitWorld = worlds[row["WaitRoom"]], World = worlds[row["World"]], CashRevive = row["CashReviveCode"], ReviveCount = revives[row["World"]] };
                    foreach (Dictionary<string, string> warp in warps)
                    {
                        string from;
                        if (placeWorlds.TryGetValue(warp["FromPlace"], out from) && row["World"] == from)
                        {
                            dungeon.Warps.Add(int.Parse(warp["Index"]));
                        }
                    }
                    dungeonTree[int.Parse(row["Index"])] = dungeon;
                }
            }
            server.Game(Code.CQ_OpenElite, CQ_OpenElite);
            server.Game(Code.CQ_Create, CQ_Create);
            server.Game(Code.CQ_ReturnPosition, CQ_ReturnPosition);
            server.Game(Code.CQ_Start, CQ_Start);
            server.Game(WorldCode.CQ_Respawn, CQ_Respawn);
            server.Game(Code.CQ_QuickEnter, CQ_QuickEnter);
            server.Game(Code.CQ_TimeExtend, CQ_TimeExtend);
            server.Game(Code.CQ_RoomChange, CQ_RoomChange);
            server.Game(Code.CQ_InviteFriend, CQ_InviteFriend);
            server.Game(Code.CQ_InviteGuilder, CQ_InviteGuilder);
            server.Game(Code.CN_Refuse, CN_Refuse);
            server.Game(Code.CQ_Accept, CQ_Accept);
            server.Game(Code.CQ_ItemRevive, CQ_ItemRevive);
        }

        /// <summary>
        /// The revive limit popup's revive of one slain in the dungeon's world: for the revive items
        /// (the hyper ones when asked) of the dungeon's CashRevive row, as the combat part takes
        /// them; one not in a dungeon's world, or a dungeon without a revive by items, is refused.
        /// </summary>
        private string CQ_ItemRevive(Session session, Reader reader)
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
            if (null == character || !runSet.Contains(character.No) || !returnTree.TryGetValue(character.No, out back))
            {
                return session.Refuse(Code.SA_ItemRevive, World.ErrorUnknown, "not in an elite dungeon");
            }
            Combat combat = server.Part<Combat>();
            Combat.ItemRevive revive;
            if (!combat.ItemReviveTree.TryGetValue(dungeonTree[back.Dungeon].CashRevive, out revive) || (useHyper && 0 == revive.Hyper))
            {
                return session.Refuse(Code.SA_ItemRevive, World.ErrorUnknown, string.Format("elite dungeon {0} has no revive by items", back.Dungeon));
            }
            return combat.ReviveByItems(session, Code.SA_ItemRevive, useHyper ? revive.Hyper : revive.Item, revive.Cost, string.Format("in elite dungeon {0} at {1}", back.Dungeon, x));
        }

        public int TicketsLeft(Character character)
        {
            KeyValuePair<DateTime, int> used;
            if (!usedTree.TryGetValue(character.No, out used) || used.Key != DateTime.Today)
            {
                return TicketsADay;
            }
            return TicketsADay - used.Value;
        }

        /// <summary>
        /// An elite ticket item's tickets join those of the day (its used count going below zero),
        /// told to the client; returns the tickets held.
        /// </summary>
        public int AddTickets(Session session, int count)
        {
            Character character = session.Character;
            int tickets = TicketsLeft(character) + count;
            usedTree[character.No] = new KeyValuePair<DateTime, int>(DateTime.Today, TicketsADay - tickets);
            SendTickets(session, tickets);
            return tickets;
        }

        private static void SendTickets(Session session, int tickets)
        {
            Writer ticket = new Writer(UserCode.SN_UpdateTicket);
            ticket.Write(TicketType);
            ticket.Write(tickets);
            session.Send(ticket);
        }

        /// <summary>
        /// The lobby opens with the character's tickets of the day.
        /// </summary>
        private string CQ_OpenElite(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.SA_OpenElite, World.ErrorUnknown, "no character in the field");
            }
            int tickets = TicketsLeft(character);
            SendTickets(session, tickets);
            session.Send(Session.Ack(Code.SA_OpenElite));
            return string.Format("{0} opens the elite dungeons with {1} ticket(s)", character.Name, tickets);
        }

        /// <summary>
        /// A private room of a dungeon the character's level reaches: the character leaves its place
        /// for the wait room's world, which the client enters at the place named.
        /// </summary>
        private string CQ_Create(Session session, Reader reader)
        {
            int index;
            reader.Read(out index);
            Character character = session.Character;
            Dungeon dungeon;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.SA_Create, World.ErrorUnknown, "no character in the field");
            }
            if (!dungeonTree.TryGetValue(index, out dungeon))
            {
                return session.Refuse(Code.SA_Create, World.ErrorUnknown, "no elite dungeon " + index);
            }
            if (character.Level < dungeon.MinLevel)
            {
                return session.Refuse(Code.SA_Create, World.ErrorUnknown, string.Format("{0} at level {1} is below elite dungeon {2}'s level {3}", character.Name, character.Level, index, dungeon.MinLevel));
            }
            returnTree[character.No] = new Return { World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX, Dungeon = index };
            Writer writer = Session.Ack(Code.SA_Create);
            writer.Write(dungeon.WaitPlace);
            session.Send(writer);
            return string.Format("{0} creates a room of elite dungeon {1}: wait room world {2}, place {3}", character.Name, index, dungeon.WaitWorld, dungeon.WaitPlace);
        }

        /// <summary>
        /// The character leaves the wait room for the place where it stood before.
        /// </summary>
        private string CQ_ReturnPosition(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back))
            {
                return "not in an elite wait room";
            }
            returnTree.Remove(character.No);
            runSet.Remove(character.No);
            session.Send(new Writer(Code.SA_ReturnPosition));
            Warp(session, back);
            return string.Format("{0} returns from the elite wait room to world {1} at {2}", character.Name, back.World, back.X);
        }

        private static void Warp(Session session, Return back)
        {
            Character character = session.Character;
            character.Terrain = back.Terrain;
            character.PositionX = back.X;
            character.TerrainOffset = back.X;
            character.DirectionX = back.Direction;
            character.Moving = false;
            Writer warp = new Writer(WorldCode.SN_WarpPosition);
            warp.Write(back.Direction);
            warp.Write(back.X);
            warp.Write(back.Terrain);
            warp.Write(back.World);
            session.Send(warp);
        }

        /// <summary>
        /// The room's master starts the run for a ticket of the day: the character goes from the
        /// wait room into the dungeon's world.
        /// </summary>
        private string CQ_Start(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back) || runSet.Contains(character.No))
            {
                return session.Refuse(Code.SA_Start, World.ErrorUnknown, "not in an elite wait room");
            }
            int tickets = TicketsLeft(character);
            if (0 >= tickets)
            {
                return session.Refuse(Code.SA_Start, World.ErrorUnknown, string.Format("{0} has no elite ticket left", character.Name));
            }
            usedTree[character.No] = new KeyValuePair<DateTime, int>(DateTime.Today, TicketsADay - tickets + 1);
            runSet.Add(character.No);
            session.Send(Session.Ack(Code.SA_Start));
            SendTickets(session, tickets - 1);
            int told = server.Part<User>().FriendChangeTicket(session);
            Dungeon dungeon = dungeonTree[back.Dungeon];
            Warp(session, new Return { World = dungeon.World, Terrain = 1, X = 100, Direction = true });
            MapInfo(session, back.Dungeon, dungeon);
            return string.Format("{0} starts elite dungeon {1} (world {2}), {3} ticket(s) left, told to {4} friend(s); map info: {5} free revive(s), {6} warp(s)", character.Name, back.Dungeon, dungeon.World, tickets - 1, told, dungeon.ReviveCount, dungeon.Warps.Count);
        }

        /// <summary>
        /// The dungeon's map state on entry (SN_MapInfo): the dungeon, the item revives counted so far
        /// (1, the client's count before any), the world's free revives, no expedition, and each warp
        /// of its world, open.
        /// </summary>
        private static void MapInfo(Session session, int index, Dungeon dungeon)
        {
            Writer writer = new Writer(Code.SN_MapInfo);
            writer.Write(index);
            writer.Write(1);
            writer.Write(dungeon.ReviveCount);
            writer.Write(0);
            writer.Write(0);
            writer.Write((uint)dungeon.Warps.Count);
            foreach (int warp in dungeon.Warps)
            {
                writer.Write(warp);
                writer.Write(true);
            }
            session.Send(writer);
        }

        /// <summary>
        /// Leaving the dungeon's world (the exit popup's respawn) takes the character back to where
        /// it stood before the room.
        /// </summary>
        private string CQ_Respawn(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !runSet.Contains(character.No) || !returnTree.TryGetValue(character.No, out back))
            {
                return server.Part<Expedition>().CQ_Respawn(session, reader);
            }
            runSet.Remove(character.No);
            returnTree.Remove(character.No);
            Warp(session, back);
            return string.Format("{0} leaves elite dungeon {1} for world {2} at {3}", character.Name, back.Dungeon, back.World, back.X);
        }

        /// <summary>
        /// The quick enter into a public room of a dungeon the character's level reaches, with a
        /// ticket of the day left: the first to wait in the dungeon's public room is its master.
        /// </summary>
        private string CQ_QuickEnter(Session session, Reader reader)
        {
            int index;
            bool useAway;
            reader.Read(out index);
            reader.Read(out useAway);
            Character character = session.Character;
            Dungeon dungeon;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.SA_QuickEnter, World.ErrorUnknown, "no character in the field");
            }
            if (!dungeonTree.TryGetValue(index, out dungeon))
            {
                return session.Refuse(Code.SA_QuickEnter, World.ErrorUnknown, "no elite dungeon " + index);
            }
            if (character.Level < dungeon.MinLevel)
            {
                return session.Refuse(Code.SA_QuickEnter, World.ErrorUnknown, string.Format("{0} at level {1} is below elite dungeon {2}'s level {3}", character.Name, character.Level, index, dungeon.MinLevel));
            }
            if (0 >= TicketsLeft(character))
            {
                return session.Refuse(Code.SA_QuickEnter, World.ErrorUnknown, string.Format("{0} has no elite ticket left", character.Name));
            }
            Return master = null;
            foreach (KeyValuePair<long, Return> waiting in returnTree)
            {
                if (waiting.Value.Public && waiting.Value.Master && index == waiting.Value.Dungeon && !runSet.Contains(waiting.Key))
                {
                    master = waiting.Value;
                }
            }
            Return back = new Return { World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX, Dungeon = index, Public = true, Master = null == master };
            back.WaitEnd = null == master ? DateTime.Now.AddSeconds(PublicWait) : master.WaitEnd;
            returnTree[character.No] = back;
            int wait = WaitLeft(back);
            Writer writer = Session.Ack(Code.SA_QuickEnter);
            writer.Write(false);
            writer.Write(dungeon.WaitPlace);
            writer.Write((uint)wait);
            writer.Write(back.Master);
            session.Send(writer);
            // Those already waiting in the public room are told who entered and the wait left.
            int told = 0;
            foreach (KeyValuePair<long, Return> waiting in returnTree)
            {
                Session other = playing(waiting.Key);
                if (waiting.Key == character.No || !waiting.Value.Public || index != waiting.Value.Dungeon || runSet.Contains(waiting.Key) || null == other)
                {
                    continue;
                }
                Writer enter = new Writer(Code.SN_QuickEnter);
                enter.Write((uint)wait);
                enter.Write(character.Name);
                other.Send(enter);
                told++;
            }
            return string.Format("{0} quick enters elite dungeon {1}: public room at place {2}, {3}, {4} s to wait, told to {5} waiting", character.Name, index, dungeon.WaitPlace, back.Master ? "its master" : "a member", wait, told);
        }

        private static int WaitLeft(Return room)
        {
            return Math.Max(0, (int)Math.Ceiling((room.WaitEnd - DateTime.Now).TotalSeconds));
        }

        /// <summary>
        /// The public room's master extends its wait once, by the entry's extension.
        /// </summary>
        private string CQ_TimeExtend(Session session, Reader reader)
        {
            Character character = session.Character;
            Return room;
            if (null == character || !returnTree.TryGetValue(character.No, out room) || !room.Public || !room.Master || runSet.Contains(character.No))
            {
                return session.Refuse(Code.SA_TimeExtend, World.ErrorUnknown, "not the master of a public elite room");
            }
            if (room.Extended)
            {
                return session.Refuse(Code.SA_TimeExtend, World.ErrorUnknown, string.Format("{0} has used the room's extension", character.Name));
            }
            room.Extended = true;
            room.WaitEnd = DateTime.Now.AddSeconds(WaitLeft(room) + ExtendWait);
            int wait = WaitLeft(room);
            Writer writer = Session.Ack(Code.SA_TimeExtend);
            writer.Write((uint)wait);
            session.Send(writer);
            return string.Format("{0} extends the public room of elite dungeon {1} to {2} s", character.Name, room.Dungeon, wait);
        }

        /// <summary>
        /// The private room's master opens it to all: it becomes the dungeon's public room, its
        /// wait counting down from now; a public room or a started run is refused.
        /// </summary>
        private string CQ_RoomChange(Session session, Reader reader)
        {
            Character character = session.Character;
            Return room;
            if (null == character || !returnTree.TryGetValue(character.No, out room) || room.Public || runSet.Contains(character.No))
            {
                return session.Refuse(Code.SA_RoomChange, World.ErrorUnknown, "not the master of a private elite room");
            }
            room.Public = true;
            room.Master = true;
            room.WaitEnd = DateTime.Now.AddSeconds(PublicWait);
            Writer writer = Session.Ack(Code.SA_RoomChange);
            writer.Write((uint)PublicWait);
            session.Send(writer);
            return string.Format("{0} opens the room of elite dungeon {1} to all, {2} s to wait", character.Name, room.Dungeon, PublicWait);
        }

        private Session playing(long charNo)
        {
            return server.Sessions(EKind.Game).Find(other => null != other.Character && other.Character.No == charNo);
        }

        /// <summary>
        /// The master of the room (its master's handle) waiting in its wait room, else null.
        /// </summary>
        private Session masterOf(uint worldHandle)
        {
            Session master = server.Sessions(EKind.Game).Find(other => null != other.Character && other.Character.Handle == worldHandle);
            Return room;
            if (null == master || !returnTree.TryGetValue(master.Character.No, out room) || (room.Public && !room.Master) || runSet.Contains(master.Character.No))
            {
                return null;
            }
            return master;
        }

        /// <summary>
        /// The master of a waiting room invites a friend who plays: the master is told the name, the
        /// friend (SN_Invite) the master, the dungeon and the room (its master's handle, the wait
        /// room's world, the master's channel).
        /// </summary>
        private string CQ_InviteFriend(Session session, Reader reader)
        {
            ulong charNo;
            string charName;
            reader.Read(out charNo);
            reader.Read(out charName);
            Character character = session.Character;
            Session friend = playing((long)charNo);
            if (null == friend || !server.Part<Friend>().AreFriends(character, friend.Character))
            {
                return session.Refuse(Code.SA_InviteFriend, World.ErrorUnknown, string.Format("{0} is no friend of {1} who plays", charName, character.Name));
            }
            return invite(session, friend, Code.SA_InviteFriend);
        }

        /// <summary>
        /// The master of a waiting room invites a member of its guild who plays, as a friend.
        /// </summary>
        private string CQ_InviteGuilder(Session session, Reader reader)
        {
            ulong guildNo, charNo;
            string charName;
            reader.Read(out guildNo);
            reader.Read(out charNo);
            reader.Read(out charName);
            Character character = session.Character;
            Session guilder = playing((long)charNo);
            Guild guild = server.Part<Guild>();
            if (null == guilder || string.Empty == guild.NameOf(character) || guild.NameOf(character) != guild.NameOf(guilder.Character))
            {
                return session.Refuse(Code.SA_InviteGuilder, World.ErrorUnknown, string.Format("{0} is no member of {1}'s guild who plays", charName, character.Name));
            }
            return invite(session, guilder, Code.SA_InviteGuilder);
        }

        private string invite(Session session, Session friend, uint code)
        {
            Character character = session.Character;
            Return room;
            if (null == character || null == masterOf(character.Handle) || !returnTree.TryGetValue(character.No, out room))
            {
                return session.Refuse(code, World.ErrorUnknown, "not the master of a waiting elite room");
            }
            Writer writer = Session.Ack(code);
            writer.Write(friend.Character.Name);
            session.Send(writer);
            Writer invite = new Writer(Code.SN_Invite);
            invite.Write((ulong)character.No);
            invite.Write(character.Name);
            invite.Write(room.Dungeon);
            invite.Write(character.Handle);
            invite.Write((uint)dungeonTree[room.Dungeon].WaitWorld);
            invite.Write(session.Channel.InfraIndex);
            friend.Send(invite);
            return string.Format("{0} invites {1} to the room of elite dungeon {2}", character.Name, friend.Character.Name, room.Dungeon);
        }

        /// <summary>
        /// The one invited refuses: the room's master is told its name.
        /// </summary>
        private string CN_Refuse(Session session, Reader reader)
        {
            ushort infraIndex;
            uint worldHandle;
            reader.Read(out infraIndex);
            reader.Read(out worldHandle);
            Session master = masterOf(worldHandle);
            if (null == master)
            {
                return session.Character.Name + " refuses an elite room that waits no more";
            }
            Writer writer = new Writer(Code.SN_Refuse);
            writer.Write(session.Character.Name);
            master.Send(writer);
            return string.Format("{0} refuses {1}'s elite room", session.Character.Name, master.Character.Name);
        }

        /// <summary>
        /// The one invited accepts: it leaves its place for the room's wait room as a member (the
        /// private room's entry view, or the public room's with its wait left); a room that waits no
        /// more, or one invited while in a room, is refused.
        /// </summary>
        private string CQ_Accept(Session session, Reader reader)
        {
            ushort infraIndex;
            uint worldHandle, worldFrame;
            reader.Read(out infraIndex);
            reader.Read(out worldHandle);
            reader.Read(out worldFrame);
            Character character = session.Character;
            Session master = masterOf(worldHandle);
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.SA_Accept, World.ErrorUnknown, "no character in the field");
            }
            if (null == master)
            {
                return session.Refuse(Code.SA_Accept, World.ErrorUnknown, string.Format("{0}'s elite room waits no more", character.Name));
            }
            Return room = returnTree[master.Character.No];
            returnTree[character.No] = new Return { World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX, Dungeon = room.Dungeon, Public = room.Public, WaitEnd = room.WaitEnd };
            Writer writer = Session.Ack(Code.SA_Accept);
            writer.Write(false);
            writer.Write(dungeonTree[room.Dungeon].WaitPlace);
            writer.Write(room.Public);
            writer.Write((uint)(room.Public ? WaitLeft(room) : 0));
            session.Send(writer);
            return string.Format("{0} accepts {1}'s invitation into the room of elite dungeon {2}", character.Name, master.Character.Name, room.Dungeon);
        }
    }
}
