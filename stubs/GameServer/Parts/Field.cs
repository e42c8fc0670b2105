// Stands in for the game server's world part (Logic.NProtocol.NState.NRun.NWorld) and the way into
// it: the character that the lobby selects joins the field (NJoin.SN_JoinField, read by
// Run.DeserializeUser), and the field's movements are answered and shown to the others there; a
// navigation (CQ_NavigateWorldGroup) takes the character where it leads; a new look is shown to
// the others (SN_ChangeShape); a rune touched (QA_RuneTouch) puts its buff on the character.
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.Network.Packet;
using JoinCode = Logic.NProtocol.NCode.Game.Join;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Field : IPart
    {
        private Server server;
        private World world;

        /// <summary>
        /// Where a character on a rope is: its height, and its climb (speed 0 when it holds still).
        /// </summary>
        private class Rope
        {
            public int Y;
            public int Speed;
            public bool Up;
        }

        // The characters on a rope, by character number.
        private readonly Dictionary<long, Rope> ropes = new Dictionary<long, Rope>();

        /// <summary>
        /// A place of a world (the Place sheet): its terrain, x, width and the way one faces there.
        /// </summary>
        private class Place
        {
            public ushort Index;
            public ushort World;
            public int RequiredLevel;
            public ushort Terrain;
            public int X;
            public int Width;
            public bool Direction;
        }

        // The warps of the Warp sheet by index: the place they are taken from, the one they lead to.
        private readonly Dictionary<ushort, KeyValuePair<Place, Place>> warps = new Dictionary<ushort, KeyValuePair<Place, Place>>();

        /// <summary>
        /// The worlds, places and warps of the shipped tables.
        /// </summary>
        private void loadWarps()
        {
            Dictionary<string, Dictionary<string, string>> worlds = new Dictionary<string, Dictionary<string, string>>();
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                worlds[row["Code"]] = row;
            }
            Dictionary<string, Place> places = new Dictionary<string, Place>();
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                Dictionary<string, string> worldRow = worlds[row["World"]];
                Place place = new Place();
                place.Index = ushort.Parse(row["Index"]);
                place.World = ushort.Parse(worldRow["Index"]);
                place.RequiredLevel = int.Parse(worldRow["RequiredLevel"]);
                place.Terrain = ushort.Parse(row["Terrain"]);
                place.X = int.Parse(row["X"]);
                place.Width = int.Parse(row["Width"]);
                place.Direction = bool.Parse(row["Direction"]);
                places[row["Code"]] = place;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Warp"))
            {
                warps[ushort.Parse(row["Index"])] = new KeyValuePair<Place, Place>(places[row["FromPlace"]], places[row["ToPlace"]]);
            }
            Dictionary<string, ushort> dummies = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                dummies[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Arrange"))
            {
                Place place = new Place();
                place.World = ushort.Parse(worlds[row["World"]]["Index"]);
                place.Terrain = ushort.Parse(row["Terrain"]);
                place.X = int.Parse(row["X"]);
                arranged[dummies[row["Dummy"]]] = place;
            }
        }

        // Where the dummies of the Arrange sheet stand, by dummy index (the last row of each).
        private readonly Dictionary<ushort, Place> arranged = new Dictionary<ushort, Place>();

        /// <summary>
        /// The character navigates (NWorld.CQ_NavigateWorldGroup: the dummy it goes to, or 0, and
        /// the warps of its path): the server takes it along, each warp from the world the last
        /// led to, and answers (SA_NavigateWorldGroup) with the world it starts from and the one it
        /// goes to, then, through the last warp's place (SN_WarpPlace, where the client opens that
        /// world), sets it down by the dummy, else at that place (SN_FinishNavigate: arrived,
        /// world, terrain, x; the parts told, Server.OnFinishNavigate). A
        /// path not leading on from the character's world, or to a world above its level, or a
        /// dummy not standing in the world it ends in, is refused.
        /// </summary>
        private string CQ_NavigateWorldGroup(Session session, Reader reader)
        {
            ushort dummy;
            byte count;
            reader.Read(out dummy);
            reader.Read(out count);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(WorldCode.SA_NavigateWorldGroup, World.ErrorUnknown, "no character in the field");
            }
            Place end = null;
            Place arrival = null;
            ushort at = character.World;
            for (int i = 0; i < count; i++)
            {
                ushort warpIndex;
                reader.Read(out warpIndex);
                KeyValuePair<Place, Place> warp;
                if (!warps.TryGetValue(warpIndex, out warp) || warp.Key.World != at || character.Level < warp.Value.RequiredLevel)
                {
                    return session.Refuse(WorldCode.SA_NavigateWorldGroup, World.ErrorUnknown, string.Format("{0} cannot take warp {1} from world {2}", character.Name, warpIndex, at));
                }
                end = arrival = warp.Value;
                at = end.World;
            }
            if (0 != dummy)
            {
                if (!arranged.TryGetValue(dummy, out end) || end.World != at)
                {
                    return session.Refuse(WorldCode.SA_NavigateWorldGroup, World.ErrorUnknown, string.Format("no dummy {0} in world {1}", dummy, at));
                }
            }
            if (null == end)
            {
                return session.Refuse(WorldCode.SA_NavigateWorldGroup, World.ErrorUnknown, character.Name + " names no way");
            }
            Writer answer = Session.Ack(WorldCode.SA_NavigateWorldGroup);
            answer.Write(character.World);
            answer.Write(at);
            session.Send(answer);
            ropes.Remove(character.No);
            character.Terrain = end.Terrain;
            character.PositionX = end.X;
            character.TerrainOffset = end.X;
            character.Moving = false;
            if (null != arrival)
            {
                Writer place = new Writer(WorldCode.SN_WarpPlace);
                place.Write(arrival.Index);
                session.Send(place);
            }
            Writer finish = new Writer(WorldCode.SN_FinishNavigate);
            finish.Write(true);
            finish.Write(at);
            finish.Write(end.Terrain);
            finish.Write(end.X);
            session.Send(finish);
            return string.Format("{0} is taken by {1} warp(s) from world {2} to world {3}, at {4} on terrain {5}{6}", character.Name, count, character.World, at, end.X, end.Terrain, server.FinishedNavigate(session));
        }

        /// <summary>
        /// The character takes a warp (NWorld.CQ_Warp) where it stands at its place: the answer
        /// (SA_Warp), then the place it arrives at (SN_WarpPlace), where the client opens that
        /// world and syncs. A warp of another world or terrain, one the character does not stand
        /// at, or one to a world above its level is refused.
        /// </summary>
        private string CQ_Warp(Session session, Reader reader)
        {
            ulong tick;
            int x;
            bool right;
            ushort warpIndex;
            reader.Read(out tick);
            reader.Read(out x);
            reader.Read(out right);
            reader.Read(out warpIndex);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(WorldCode.SA_Warp, World.ErrorUnknown, "no character in the field");
            }
            KeyValuePair<Place, Place> warp;
            if (!warps.TryGetValue(warpIndex, out warp))
            {
                return session.Refuse(WorldCode.SA_Warp, World.ErrorUnknown, "no warp " + warpIndex);
            }
            Place from = warp.Key;
            Place to = warp.Value;
            if (from.World != character.World || from.Terrain != character.Terrain || Math.Abs(x - from.X) * 2 > from.Width)
            {
                return session.Refuse(WorldCode.SA_Warp, World.ErrorUnknown, string.Format("{0} at {1} on terrain {2} of world {3} is not at warp {4}", character.Name, x, character.Terrain, character.World, warpIndex));
            }
            if (character.Level < to.RequiredLevel)
            {
                return session.Refuse(WorldCode.SA_Warp, World.ErrorUnknown, string.Format("{0} is below level {1}", character.Name, to.RequiredLevel));
            }
            session.Send(Session.Ack(WorldCode.SA_Warp));
            character.Terrain = to.Terrain;
            character.PositionX = to.X;
            character.TerrainOffset = to.X;
            character.DirectionX = to.Direction;
            character.Moving = false;
            character.PositionTick = tick;
            Writer writer = new Writer(WorldCode.SN_WarpPlace);
            writer.Write(to.Index);
            session.Send(writer);
            return string.Format("{0} warps by {1} to place {2} of world {3}", character.Name, warpIndex, to.Index, to.World);
        }

        /// <summary>
        /// Stands the character at a place of the Place sheet, which the client opens (SN_WarpPlace).
        /// </summary>
        public static void MoveTo(Session session, Dictionary<string, string> place)
        {
            Character character = session.Character;
            character.Terrain = ushort.Parse(place["Terrain"]);
            character.PositionX = int.Parse(place["X"]);
            character.TerrainOffset = character.PositionX;
            character.DirectionX = bool.Parse(place["Direction"]);
            character.Moving = false;
            Writer writer = new Writer(WorldCode.SN_WarpPlace);
            writer.Write(ushort.Parse(place["Index"]));
            session.Send(writer);
        }

        public void Register(Server server)
        {
            this.server = server;
            world = server.World;
            loadWarps();
            server.Game(JoinCode.QA_SelectCharacter, QA_SelectCharacter);
            server.Game(JoinCode.QA_SelectCharacterNo, QA_SelectCharacterNo);
            server.Game(WorldCode.CN_Stand, CN_Stand);
            server.Game(WorldCode.CN_Move, CN_Move);
            server.Game(WorldCode.CN_Land, CN_Land);
            server.Game(WorldCode.CN_LookDirection, CN_LookDirection);
            server.Game(WorldCode.CN_Sync, CN_Sync);
            server.Game(WorldCode.CQ_Warp, CQ_Warp);
            server.Game(WorldCode.CQ_NavigateWorldGroup, CQ_NavigateWorldGroup);
            server.Game(WorldCode.CN_JumpInLand, CN_JumpInLand);
            server.Game(WorldCode.CN_JumpInLandWithMove, CN_JumpInLandWithMove);
            server.Game(WorldCode.CN_DownJump, CN_DownJump);
            server.Game(WorldCode.CN_Fall, CN_Fall);
            server.Game(WorldCode.CN_FallWithMove, CN_FallWithMove);
            server.Game(WorldCode.CN_Rope, CN_Rope);
            server.Game(WorldCode.CN_VerticalMove, CN_VerticalMove);
            server.Game(WorldCode.CN_VerticalStand, CN_VerticalStand);
            server.OnClose(session => Leave(server, session));
            server.OnAfter((session, code) => changeShape(session));
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                string rune;
                if (row.TryGetValue("Npc.Rune.IsRune", out rune) && "true" == rune)
                {
                    runeTree[ushort.Parse(row["Index"])] = Tuple.Create(Sheet.Read("Buff").Find(buff => buff["Code"] == row["Npc.Rune.BuffCode"]), int.Parse(row["Npc.Rune.TimeLength"]));
                }
            }
            server.Game(WorldCode.QA_RuneTouch, QA_RuneTouch);
            server.OnAfter((session, code) => endRuneBuffs(session));
        }

        /// <summary>
        /// The character as another client's NWorld.SN_EnterShape, SN_EnterStatus and
        /// SN_EnterAction read it (a User agent: Player.DeserializeEnter and Suit, then Control,
        /// buffs and Battler, then Action and Actor).
        /// </summary>
        private void enter(Session to, Character character)
        {
            Writer shape = new Writer(WorldCode.SN_EnterShape);
            writeShape(shape, character);
            to.Send(shape);

            Writer status = new Writer(WorldCode.SN_EnterStatus);
            status.Write(true);               // control enabled, not navigating
            status.Write(false);
            status.Write((ushort)0);          // buffs
            status.Write(world.StartHealth);  // maximum health, mana
            status.Write(world.StartMana);
            to.Send(status);

            Writer action = new Writer(WorldCode.SN_EnterAction);
            writeAction(action, character);
            action.Write(character.Health);
            action.Write(character.Mana);
            to.Send(action);
        }

        /// <summary>
        /// The character's shape as another client's NWorld.SN_EnterShape and SN_ChangeShape read
        /// it: its handle and type, then User.DeserializeShape (Player.DeserializeEnter and Suit).
        /// </summary>
        private static void writeShape(Writer writer, Character character)
        {
            writer.Write(character.Handle);
            writer.Write((byte)0);
            writer.Write(character.Name);
            writer.Write((ulong)character.No);
            writer.Write(character.Job);
            writer.Write(character.Gender);
            writer.Write(character.Level);
            writer.Write(character.Body);
            writer.Write(character.Ear);
            writer.Write(character.Face);
            writer.Write(character.Hair);
            writer.Write(character.HairColor);
            writer.Write(character.LensColor);
            writer.Write((ushort)0);           // name tag
            writer.Write(string.Empty);        // guild name, mark
            writer.Write(0);
            writeSuit(writer, character);
        }

        // The look each character was last shown with (face, hair, the worn equipment), by
        // character number.
        private readonly Dictionary<long, string> looks = new Dictionary<long, string>();

        /// <summary>
        /// After a request that changed the look of the session's character in the field (an
        /// equipment put on or taken off, another hair), the others in its world see its new shape
        /// (NWorld.SN_ChangeShape, its body as at its entry).
        /// </summary>
        private string changeShape(Session session)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return null;
            }
            Writer look = new Writer(WorldCode.SN_ChangeShape);
            look.Write(character.Body);
            look.Write(character.Ear);
            look.Write(character.Face);
            look.Write(character.Hair);
            look.Write(character.HairColor);
            look.Write(character.LensColor);
            writeSuit(look, character);
            string now = Convert.ToBase64String(look.ToArray());
            string before;
            bool changed = looks.TryGetValue(character.No, out before) && before != now;
            looks[character.No] = now;
            if (!changed)
            {
                return null;
            }
            List<Session> neighbours = Neighbours(server, session);
            foreach (Session other in neighbours)
            {
                Writer writer = new Writer(WorldCode.SN_ChangeShape);
                writeShape(writer, character);
                other.Send(writer);
            }
            return string.Format("SN_ChangeShape: {0}'s new look ({1} worn, hair {2}) shown to {3}", character.Name, character.Suit.Count, character.Hair, neighbours.Count);
        }

        /// <summary>
        /// Shows the session's character and those around it to each other.
        /// </summary>
        private int meet(Session session)
        {
            List<Session> neighbours = Neighbours(server, session);
            foreach (Session other in neighbours)
            {
                enter(session, other.Character);
                enter(other, session.Character);
            }
            return neighbours.Count;
        }

        /// <summary>
        /// The character's new base action to the others (NWorld.SN_ActionBase, or with the jump
        /// after it SN_ActionBaseJump), read by Action.DeserializeBase and DeserializeJump.
        /// </summary>
        private int broadcast(Session session, bool landed)
        {
            return broadcast(session, landed ? (Action<Writer>)(writer => writer.Write((byte)1)) : null);   // Land
        }

        /// <summary>
        /// The base action with the jump that jump writes after it (its type, then its data).
        /// </summary>
        private int broadcast(Session session, Action<Writer> jump)
        {
            Action<Session, uint> send = (to, handle) =>
            {
                Writer writer = new Writer(null != jump ? WorldCode.SN_ActionBaseJump : WorldCode.SN_ActionBase);
                writer.Write(handle);
                writeBase(writer, session.Character);
                if (null != jump)
                {
                    jump(writer);
                }
                to.Send(writer);
            };
            List<Session> neighbours = Neighbours(server, session);
            neighbours.ForEach(other => send(other, session.Character.Handle));
            // Its called pet takes the same action with it, on its client.
            uint pet = server.Part<Pet>().Called(session.Character);
            if (0 != pet)
            {
                send(session, pet);
            }
            return neighbours.Count;
        }

        /// <summary>
        /// A rise from the ground (NJump.Rise.Init): at the world's rise speed and jump height,
        /// falling after it at the fall speed.
        /// </summary>
        private void writeRise(Writer writer, ulong tick, bool downJump)
        {
            writer.Write((byte)2);            // Rise
            writer.Write(tick);
            writer.Write(0);                  // from offset
            writer.Write(world.RiseSpeed);
            writer.Write(world.JumpHeight);
            writer.Write(0);                  // base height, effect
            writer.Write(0);
            writer.Write(downJump);
            writer.Write(world.FallSpeed);
            writer.Write(false);              // overwrite, stay time, servant motion
            writer.Write(0);
            writer.Write(-1);
        }

        /// <summary>
        /// A fall off the terrain (NJump.Fall.Init) at the world's fall speed.
        /// </summary>
        private void writeFall(Writer writer, ulong tick, bool withMove, int withMoveFromOffset)
        {
            writer.Write((byte)3);            // Fall
            writer.Write(tick);
            writer.Write(0);                  // from offset, height
            writer.Write(world.FallSpeed);
            writer.Write(0);
            writer.Write(withMove);
            writer.Write(withMoveFromOffset);
            writer.Write(0u);                 // stay time, overwrite, second jump, effect
            writer.Write(false);
            writer.Write(false);
            writer.Write(0);
            writer.Write(0);                  // after fall speed, acceleration
            writer.Write(true);
        }

        private string jump(Session session, Reader reader, bool moving, bool downJump, string what)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            reader.Read(out character.PositionTick);
            reader.Read(out character.PositionX);
            reader.Read(out character.DirectionX);
            character.Moving = moving;
            ulong tick = character.PositionTick;
            return string.Format("{0} {1} at {2}, shown to {3}", character.Name, what, character.PositionX, broadcast(session, writer => writeRise(writer, tick, downJump)));
        }

        private string CN_JumpInLand(Session session, Reader reader)
        {
            return jump(session, reader, false, false, "jumps");
        }

        private string CN_JumpInLandWithMove(Session session, Reader reader)
        {
            return jump(session, reader, true, false, "jumps running");
        }

        private string CN_DownJump(Session session, Reader reader)
        {
            return jump(session, reader, false, true, "jumps down");
        }

        private string CN_Fall(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            reader.Read(out character.PositionTick);
            reader.Read(out character.PositionX);
            reader.Read(out character.DirectionX);
            character.Moving = false;
            ropes.Remove(character.No);
            ulong tick = character.PositionTick;
            return string.Format("{0} falls at {1}, shown to {2}", character.Name, character.PositionX, broadcast(session, writer => writeFall(writer, tick, false, 0)));
        }

        private string CN_FallWithMove(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            int offset;
            reader.Read(out character.PositionTick);
            reader.Read(out character.PositionX);
            reader.Read(out offset);
            reader.Read(out character.DirectionX);
            character.Moving = true;
            ulong tick = character.PositionTick;
            return string.Format("{0} falls off the edge at {1}, shown to {2}", character.Name, character.PositionX, broadcast(session, writer => writeFall(writer, tick, true, offset)));
        }

        /// <summary>
        /// The character takes a rope (a vertical terrain) at a height: it holds still there.
        /// </summary>
        private string CN_Rope(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            Rope rope = new Rope();
            reader.Read(out character.PositionTick);
            reader.Read(out character.Terrain);
            reader.Read(out rope.Y);
            character.Moving = false;
            ropes[character.No] = rope;
            return string.Format("{0} takes the rope of terrain {1} at height {2}, shown to {3}", character.Name, character.Terrain, rope.Y, broadcast(session, false));
        }

        private string climb(Session session, Reader reader, bool moving)
        {
            Character character = session.Character;
            Rope rope;
            if (null == character || !ropes.TryGetValue(character.No, out rope))
            {
                return "no character on a rope";
            }
            reader.Read(out character.PositionTick);
            reader.Read(out rope.Y);
            if (moving)
            {
                reader.Read(out rope.Up);
            }
            rope.Speed = moving ? world.Speed : 0;
            string what = moving ? (rope.Up ? "climbs up" : "climbs down") : "holds still";
            return string.Format("{0} {1} at height {2}, shown to {3}", character.Name, what, rope.Y, broadcast(session, false));
        }

        private string CN_VerticalMove(Session session, Reader reader)
        {
            return climb(session, reader, true);
        }

        private string CN_VerticalStand(Session session, Reader reader)
        {
            return climb(session, reader, false);
        }

        private string move(Session session, Reader reader, bool moving, string what)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            reader.Read(out character.PositionTick);
            reader.Read(out character.PositionX);
            reader.Read(out character.DirectionX);
            character.Moving = moving;
            return string.Format("{0} {1} at {2}, shown to {3}", character.Name, what, character.PositionX, broadcast(session, false));
        }

        private string CN_Stand(Session session, Reader reader)
        {
            return move(session, reader, false, "stands");
        }

        private string CN_Move(Session session, Reader reader)
        {
            return move(session, reader, true, "moves");
        }

        private string CN_Land(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            reader.Read(out character.PositionTick);
            reader.Read(out character.Terrain);
            reader.Read(out character.PositionX);
            reader.Read(out character.DirectionX);
            character.Moving = false;
            ropes.Remove(character.No);
            return string.Format("{0} lands on terrain {1} at {2}, shown to {3}", character.Name, character.Terrain, character.PositionX, broadcast(session, true));
        }

        private string CN_LookDirection(Session session, Reader reader)
        {
            if (null == session.Character)
            {
                return "no character in the field";
            }
            Character character = session.Character;
            reader.Read(out character.PositionTick);
            reader.Read(out character.DirectionX);
            return string.Format("{0} looks {1}, shown to {2}", character.Name, character.DirectionX ? "right" : "left", broadcast(session, false));
        }

        /// <summary>
        /// The client has opened a world of the channel (after the field join, or a move into
        /// another world): the old neighbours see it leave and it sees the agents of the world it
        /// leaves leave (NWorld.SN_Leave), the new ones meet it after the ack
        /// (NWorld.SN_Sync).
        /// </summary>
        private string CN_Sync(Session session, Reader reader)
        {
            ushort worldIndex;
            reader.Read(out worldIndex);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(WorldCode.SN_Sync, World.ErrorUnknown, "no character in the field");
            }
            if (character.InField)
            {
                // The client keeps the agents it was shown until told they left: those of the world it leaves.
                Writer gone = new Writer(WorldCode.SN_Leave);
                Neighbours(server, session).ForEach(other => gone.Write(other.Character.Handle));
                server.Part<Combat>().Handles(session.Channel, character.World).ForEach(h => gone.Write(h));
                server.Part<Quest>().Handles(character.World).ForEach(h => gone.Write(h));
                session.Send(gone);
            }
            Leave(server, session);
            session.Character = character;
            character.World = worldIndex;
            ropes.Remove(character.No);
            session.Send(Session.Ack(WorldCode.SN_Sync));
            character.InField = true;
            return string.Format("{0} in world {1} with {2} others", character.Name, worldIndex, meet(session));
        }

        /// <summary>
        /// The others in the same channel and world as this session's character.
        /// </summary>
        public static List<Session> Neighbours(Server server, Session session)
        {
            return server.Sessions(EKind.Game).FindAll(other => other != session && null != other.Character && other.Character.InField && other.Channel == session.Channel && other.Character.World == session.Character.World);
        }

        /// <summary>
        /// Takes the session's character out of the field; the others that saw it see it leave.
        /// </summary>
        public static void Leave(Server server, Session session)
        {
            if (null == session.Character)
            {
                return;
            }
            if (session.Character.InField)
            {
                foreach (Session other in Neighbours(server, session))
                {
                    Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.SN_Leave);
                    writer.Write(session.Character.Handle);
                    other.Send(writer);
                }
            }
            session.Character.InField = false;
            session.Character = null;
        }

        /// <summary>
        /// The user as Run.DeserializeUser reads it, block by block: the account's (attendance,
        /// points, blessing, duties, records, limits), then the character's. The stand-in keeps no
        /// duties, records, quests, pets or dungeon results, so those blocks are
        /// empty.
        /// </summary>
        private void writeUser(Writer writer, Account account, Character character)
        {
            writer.Write(character.Handle);
            // Account: attendance (new-user table, days, start, new semester, comeback, month),
            // three special points, blessing (nodes, bonus nodes, grade).
            writer.Write(0);
            writer.Write(0);
            writer.Write(character.CreateTime);
            writer.Write(false);
            writer.Write(0);
            writer.Write(0);
            for (int i = 0; i < 3; i++)
            {
                writer.Write(0);
            }
            server.Part<User>().WriteBlessing(writer, account);
            writer.Write((short)0);           // account duties, their history
            writer.Write((short)0);
            server.Part<RingEvent>().WriteRecords(writer, account, character, server.Part<Gacha>().FreeTimeTree.GetValueOrDefault(account));  // time records, limiters
            Operate.WriteCounts(writer, account, false);  // count limits
            writer.Write((short)0);           // event duties
            server.Part<Event>().WriteLinks(writer, account);  // associations
            Operate.WriteCounts(writer, account, true);   // event count limits
            writer.Write(0);                  // level rewards

            // Player.Deserialize
            writer.Write(character.Name);
            writer.Write((ulong)character.No);
            writer.Write(character.Job);
            writer.Write(character.Gender);
            writer.Write(character.Level);
            writer.Write(character.Experience);
            writer.Write(character.World);
            writer.Write(character.Terrain);
            writer.Write(character.TerrainOffset);
            writer.Write(character.DirectionX);
            writer.Write(character.Body);
            writer.Write(character.Ear);
            writer.Write(character.Face);
            writer.Write(character.Hair);
            writer.Write(character.HairColor);
            writer.Write(character.LensColor);
            writer.Write((ushort)0);          // name tag
            writer.Write(0);                  // mails
            writer.Write(account.Cash);
            writer.Write(character.Stamina);
            writer.Write(character.ExpandStamina);  // expanded stamina
            writer.Write(0);                  // guild point, tribute
            writer.Write(0);
            writer.Write(0 != character.HpAutoPotion ? character.HpAutoPotion : world.AutoPotion);
            writer.Write(0 != character.MpAutoPotion ? character.MpAutoPotion : world.AutoPotion);
            writer.Write(character.CreateTime);

            writer.Write(character.Health);   // Actor
            writer.Write(character.Mana);
            writeAction(writer, character);   // Action
            writer.Write(0);                  // Auction: extended trade space

            writer.Write(character.Money);    // Bag: money, gold leaf, size, maximum, items, kind
            writer.Write(0L);
            writer.Write(character.BagSize);
            writer.Write(character.BagSize);
            writer.Write((ushort)character.Bag.Count);
            writer.Write(character.BagIndex);
            foreach (Item item in character.Bag)
            {
                item.Write(writer, character.No);
            }
            server.Part<Potential>().WriteChoice(writer, character);  // a cube's roll still to choose

            server.Part<Guild>().WriteBuffs(writer, character);  // buffs: the guild's running ones
            writer.Write((short)0);           // character duties, their history
            writer.Write((short)0);
            HashSet<ushort> skills = server.Part<Skill>().Skills(character);
            writer.Write((byte)skills.Count); // skill deck: skills, bonus points
            foreach (ushort skill in skills)
            {
                writer.Write(skill);
            }
            Items.WriteSkillBonus(writer, character);
            writeSuit(writer, character);
            Dictionary<byte, ushort> itemSlots;
            Items.QuickSlotTree.TryGetValue(character.No, out itemSlots);
            writeSlots(writer, itemSlots);    // quick slot: items, active skill set, skills
            writer.Write(0);
            writeSlots(writer, server.Part<Skill>().QuickSlots(character));
            writer.Write((ushort)0);          // quests, their history
            writer.Write((ushort)0);
            writer.Write(world.Speed);        // Battler: speed, jump height, rise, fall
            writer.Write(world.JumpHeight);
            writer.Write(world.RiseSpeed);
            writer.Write(world.FallSpeed);
            writer.Write(false);              // pet deck: fever buff, pets
            writer.Write((byte)0);
            writer.Write((byte)0);            // time records
            writer.Write((byte)0);            // expeditions, revive limit
            writer.Write(false);
            for (int i = 0; i < 7; i++)
            {
                writer.Write(0);              // mini dungeon: time, deaths, damage, exp, money
            }
            for (int i = 0; i < 6; i++)
            {
                writer.Write(false);          // mini dungeon: best-score changes
            }
            writer.Write((byte)0);            // mini dungeon: item sets, best scores
            writer.Write((byte)0);
            server.Part<Combat>().WriteFever(writer, character);  // fever buff: point, buffs
            writer.Write((byte)0);            // elite dungeons
            writer.Write((byte)0);            // tickets
            writer.Write(character.Setup.Count);  // setup flags: flag, value
            foreach (KeyValuePair<int, bool> flag in character.Setup)
            {
                writer.Write(flag.Key);
                writer.Write(flag.Value);
            }
            writer.Write((byte)0);            // thema dungeons
            int extraPages;
            Jewel.ExpansionTree.TryGetValue(character.No, out extraPages);
            writer.Write(-1);                 // jewel deck: active page, extra pages, pages (number, slots: offset, jewel)
            writer.Write((byte)extraPages);
            Dictionary<int, Item> deck;
            Jewel.DeckTree.TryGetValue(character.No, out deck);
            List<IGrouping<int, KeyValuePair<int, Item>>> pages = (deck ?? new Dictionary<int, Item>()).GroupBy(pair => pair.Key / 3).ToList();
            writer.Write(pages.Count);
            foreach (IGrouping<int, KeyValuePair<int, Item>> page in pages)
            {
                writer.Write((byte)page.Key);
                writer.Write(page.Count());
                foreach (KeyValuePair<int, Item> slot in page)
                {
                    writer.Write((byte)(slot.Key % 3));
                    slot.Value.Write(writer, character.No);
                }
            }
            writer.Write(0);                  // character coins
        }

        /// <summary>
        /// Quick slots as QuickSlot.Deserialize reads them: a byte count, then slot and index.
        /// </summary>
        private static void writeSlots(Writer writer, Dictionary<byte, ushort> slots)
        {
            writer.Write((byte)(null == slots ? 0 : slots.Count));
            foreach (KeyValuePair<byte, ushort> slot in slots ?? new Dictionary<byte, ushort>())
            {
                writer.Write(slot.Key);
                writer.Write(slot.Value);
            }
        }

        /// <summary>
        /// The worn equipment as Suit.Deserialize reads it: slot offset, then the item.
        /// </summary>
        private static void writeSuit(Writer writer, Character character)
        {
            writer.Write((ushort)character.Suit.Count);
            for (int i = 0; i < character.Suit.Count; i++)
            {
                writer.Write(character.Suit[i].Offset);
                character.Suit[i].Write(writer, character.No);
            }
        }

        /// <summary>
        /// The base action where the character is: Stand, or MoveDirection at its speed.
        /// </summary>
        private void writeBaseData(Writer writer, Character character)
        {
            writer.Write(character.PositionTick);
            Rope rope;
            if (ropes.TryGetValue(character.No, out rope))
            {
                writer.Write(rope.Y);
                writer.Write(rope.Speed);
                writer.Write(rope.Up);
                return;
            }
            writer.Write(character.PositionX);
            if (character.Moving)
            {
                writer.Write(world.Speed);
                writer.Write(character.DirectionX);
                writer.Write(character.DirectionX);
                return;
            }
            writer.Write(character.DirectionX);
            writer.Write((ushort)0);          // motion
            writer.Write(false);              // overwrite
        }

        /// <summary>
        /// As Action.DeserializeBase reads it: terrain, base type, base.
        /// </summary>
        private void writeBase(Writer writer, Character character)
        {
            writer.Write(character.Terrain);
            writer.Write(baseType(character));
            writeBaseData(writer, character);
        }

        /// <summary>
        /// Stand, MoveDirection, or Vertical on a rope.
        /// </summary>
        private byte baseType(Character character)
        {
            return (byte)(ropes.ContainsKey(character.No) ? 6 : character.Moving ? 2 : 1);
        }

        /// <summary>
        /// As Action.Deserialize reads it: terrain, the base, jump and extra types, then the base;
        /// on land (Land) with no extra (Normal), which carry nothing more.
        /// </summary>
        private void writeAction(Writer writer, Character character)
        {
            writer.Write(character.Terrain);
            writer.Write(baseType(character));
            writer.Write((byte)1);
            writer.Write((byte)1);
            writeBaseData(writer, character);
        }

        internal string joinField(Session session, long charNo, uint ackCode)
        {
            Character character = (null == session.Account) ? null : session.Account.CharacterList.Find(c => c.No == charNo);
            if (null == character || character.Leaving)
            {
                return session.Refuse(ackCode, World.ErrorUnknown, "no character " + charNo + " to play");
            }
            Leave(server, session);
            session.Send(Session.Ack(ackCode));
            character.LastLoginTime = DateTime.Now;
            Writer writer = Session.Ack(JoinCode.SN_JoinField);
            writeUser(writer, session.Account, character);
            session.Send(writer);
            session.Character = character;
            session.Send(new Writer(JoinCode.SN_StartEnableControl));
            server.JoinedField(session);
            return string.Format("{0} joins world {1} terrain {2}", character.Name, character.World, character.Terrain);
        }

        private string QA_SelectCharacter(Session session, Reader reader)
        {
            return joinField(session, reader.ReadLong(), JoinCode.QA_SelectCharacter);
        }

        /// <summary>
        /// A paused client's return to the field with the character it played.
        /// </summary>
        private string QA_SelectCharacterNo(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            return joinField(session, (long)charNo, JoinCode.QA_SelectCharacterNo);
        }

        // Each rune's Buff row and time length (ms), by its dummy index; the rune buffs running:
        // their character, handle and end.
        private readonly Dictionary<ushort, Tuple<Dictionary<string, string>, int>> runeTree = new Dictionary<ushort, Tuple<Dictionary<string, string>, int>>();
        private readonly List<Tuple<Character, uint, DateTime>> runeBuffs = new List<Tuple<Character, uint, DateTime>>();

        /// <summary>
        /// A rune touched, an NPC of the character's world whose Dummy row is a rune (Npc.Rune): its
        /// BuffCode's battle buff is on the character (NResult.SN_BuffEnter, told to it and those
        /// around it) for its TimeLength, ended at a request after that (SN_BuffLeave), the running
        /// buff of its Tag leaving first (Guild.enterBuff). The request has no answer, so a handle
        /// that is no rune there is only printed.
        /// </summary>
        private string QA_RuneTouch(Session session, Reader reader)
        {
            uint handle;
            reader.Read(out handle);
            Character character = session.Character;
            ushort dummy = (null == character || !character.InField) ? (ushort)0 : server.Part<Quest>().DummyOf(handle, character.World);
            Tuple<Dictionary<string, string>, int> rune;
            if (!runeTree.TryGetValue(dummy, out rune) || null == rune.Item1)
            {
                return string.Format("no rune {0} here", handle);
            }
            ulong tick = (ulong)Environment.TickCount64;
            uint buffHandle = world.NewHandle();
            List<Session> to = Neighbours(server, session);
            to.Add(session);
            string replaced = Guild.enterBuff(character, buffHandle, ushort.Parse(rune.Item1["Index"]), Tuple.Create(tick, tick + (ulong)rune.Item2), to, runeBuffs);
            return string.Format("{0} touches rune {1}: buff {2} for {3}s{5}, shown to {4}", character.Name, handle, rune.Item1["Code"], rune.Item2 / 1000, to.Count - 1, replaced);
        }

        private string endRuneBuffs(Session session)
        {
            List<Tuple<Character, uint, DateTime>> ended = runeBuffs.FindAll(cast => cast.Item1 == session.Character && cast.Item3 <= DateTime.Now);
            if (0 == ended.Count || !session.Character.InField)
            {
                return null;
            }
            List<Session> to = Neighbours(server, session);
            to.Add(session);
            foreach (Tuple<Character, uint, DateTime> cast in ended)
            {
                runeBuffs.Remove(cast);
                foreach (Session other in to)
                {
                    Writer writer = new Writer(Logic.NProtocol.NCode.Game.Result.SN_BuffLeave);
                    writer.Write(cast.Item1.Handle);
                    writer.Write(cast.Item2);
                    other.Send(writer);
                }
            }
            return string.Format("{0}'s {1} rune buff(s) end", session.Character.Name, ended.Count);
        }
    }
}
