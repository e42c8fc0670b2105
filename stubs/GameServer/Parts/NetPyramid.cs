// Stands in for the game server's net pyramid (Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid), a part
// of the thema dungeon part: the entry screen's opening, a private wait room of a mode of the NetPyramid sheet
// that the character's level enters (another is refused), the run's start into the pyramid's world
// (NetPyramid01) with one wave, the run as the client asks for it there (SN_DungeonSerialize), points for
// each of the world's monsters killed, and the clear once all are down (the mode's NetPyramidRewardItem
// row's item put into the bag) or the fail when the wave's time is up; the result's return goes back.
// Also the quick enter into a public wait room of a mode, the wait room's auto hunt switch, a life lost
// at each fall in the run, and the mode's eye items bought with the run's points (EyeItem sheet).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;

namespace GameServer.Parts
{
    public partial class ThemaDungeon
    {
        private const string PyramidWorld = "NetPyramid01";
        private const int PyramidWaveSeconds = 120;
        private const int PyramidKillPoint = 10;
        private const int PyramidEyeSeconds = 30;

        private class PyramidMode
        {
            public int MinLevel;
            public int MaxLevel;
            public int Life;
            public int Point;
            public string Reward;
            public List<int> Eyes = new List<int>();
        }

        private class Pyramid
        {
            public DateTime End;
            public int Life;
            public int Point;
            public int Kills;
            public List<uint> Monsters;     // the world's monsters as the run began
            public HashSet<uint> Down = new HashSet<uint>();    // those of them killed (and not counted again as they stand again)
            public bool Fallen;
            public Dictionary<int, DateTime[]> Eyes = new Dictionary<int, DateTime[]>();    // eye item: its use's start and end
        }

        private readonly Dictionary<int, List<PyramidMode>> pyramids = new Dictionary<int, List<PyramidMode>>();
        private readonly Dictionary<string, int[]> pyramidRewards = new Dictionary<string, int[]>();
        private readonly Dictionary<long, Pyramid> pyramidTree = new Dictionary<long, Pyramid>();
        private readonly Dictionary<string, int> eyeIndexes = new Dictionary<string, int>();
        private readonly Dictionary<int, int> eyePoints = new Dictionary<int, int>();
        private readonly HashSet<long> autoHuntOff = new HashSet<long>();    // wait rooms whose auto hunt is switched off
        private ushort pyramidWorld;
        private int pyramidMonsterLevel;

        private void RegisterPyramid(Server server, Dictionary<string, ushort> worlds)
        {
            Dictionary<string, ushort> items = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                items[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("NetPyramidRewardItem"))
            {
                pyramidRewards[row["Code"]] = new int[] { items[row["Reward[0].ItemCode"]], int.Parse(row["Reward[0].RatePermill"]) };
            }
            foreach (Dictionary<string, string> row in Sheet.Read("EyeItem"))
            {
                eyeIndexes[row["Code"]] = int.Parse(row["Index"]);
                eyePoints[int.Parse(row["Index"])] = int.Parse(row["Point"]);
            }
            Dictionary<string, List<PyramidMode>> modes = new Dictionary<string, List<PyramidMode>>();
            foreach (Dictionary<string, string> row in Sheet.Read("NetPyramid"))
            {
                List<PyramidMode> list = new List<PyramidMode>();
                for (int i = 0; row.ContainsKey("Mode[" + i + "].MinLevel"); i++)
                {
                    string mode = "Mode[" + i + "].";
                    list.Add(new PyramidMode { MinLevel = int.Parse(row[mode + "MinLevel"]), MaxLevel = int.Parse(row[mode + "MaxLevel"]),
                        Life = int.Parse(row[mode + "MaxLife"]), Point = int.Parse(row[mode + "InitPoint"]), Reward = row[mode + "RewardItem"] });
                    for (int j = 0; row.ContainsKey(mode + "Eye[" + j + "].Code"); j++)
                    {
                        list[i].Eyes.Add(eyeIndexes[row[mode + "Eye[" + j + "].Code"]]);
                    }
                }
                modes[row["Code"]] = list;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("ThemaDungeon"))
            {
                if ("NetPyramid" == row["DungeonType"] && modes.ContainsKey(row["NetPyramid"]))
                {
                    pyramids[int.Parse(row["Index"])] = modes[row["NetPyramid"]];
                }
            }
            worlds.TryGetValue(PyramidWorld, out pyramidWorld);
            Dictionary<string, int> levels = new Dictionary<string, int>();
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                if ("Monster" == row["Type"])
                {
                    levels[row["Code"]] = int.Parse(row["Monster.Level"]);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Arrange"))
            {
                if (PyramidWorld == row["World"] && levels.ContainsKey(row["Dummy"]))
                {
                    pyramidMonsterLevel = levels[row["Dummy"]];
                }
            }
            server.Game(Code.QA_NetPyramidOpen, QA_NetPyramidOpen);
            server.Game(Code.QA_NetPyramidCreate, QA_NetPyramidCreate);
            server.Game(Code.QA_NetPyramidStart, QA_NetPyramidStart);
            server.Game(Code.QA_NetPyramidQuickEnter, QA_NetPyramidQuickEnter);
            server.Game(Code.CN_ChangeAutoHunt, CN_ChangeAutoHunt);
            server.Game(Code.QA_UseEyeItem, QA_UseEyeItem);
            server.OnAfter((session, code) => StepPyramid(session));
        }

        private string QA_NetPyramidOpen(Session session, Reader reader)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.QA_NetPyramidOpen, World.ErrorUnknown, "no character in the field");
            }
            session.Send(Session.Ack(Code.QA_NetPyramidOpen));
            return string.Format("{0} opens the net pyramid at level {1}", character.Name, character.Level);
        }

        /// <summary>
        /// A private wait room of a mode that the character's level enters; it stays where it stands
        /// until the start.
        /// </summary>
        private string QA_NetPyramidCreate(Session session, Reader reader)
        {
            int index;
            int mode;
            reader.Read(out index);
            reader.Read(out mode);
            string refused = OpenPyramidRoom(session, Code.QA_NetPyramidCreate, index, mode);
            if (null != refused)
            {
                return refused;
            }
            Writer writer = Session.Ack(Code.QA_NetPyramidCreate);
            writer.Write(index);
            writer.Write(mode);
            writer.Write(1);                  // those in the room
            session.Send(writer);
            return string.Format("{0} creates a wait room of net pyramid {1} mode {2}", session.Character.Name, index, mode);
        }

        /// <summary>
        /// The quick enter: no other's public room of the mode waits, so the character opens one of
        /// its own (the same level check as the create), its auto hunt on.
        /// </summary>
        private string QA_NetPyramidQuickEnter(Session session, Reader reader)
        {
            int index;
            int mode;
            bool useAway;
            reader.Read(out index);
            reader.Read(out mode);
            reader.Read(out useAway);
            string refused = OpenPyramidRoom(session, Code.QA_NetPyramidQuickEnter, index, mode);
            if (null != refused)
            {
                return refused;
            }
            Character character = session.Character;
            Writer writer = Session.Ack(Code.QA_NetPyramidQuickEnter);
            writer.Write(false);              // not away: the wait room follows
            writer.Write(index);
            writer.Write(mode);
            writer.Write((ulong)character.No);    // its master
            writer.Write(1);                  // those in the room
            writer.Write(true);               // auto hunt
            session.Send(writer);
            return string.Format("{0} quick enters a public wait room of net pyramid {1} mode {2}", character.Name, index, mode);
        }

        // The wait room of a mode that the character's level enters, or the refusal.
        private string OpenPyramidRoom(Session session, uint code, int index, int mode)
        {
            Character character = session.Character;
            List<PyramidMode> modes;
            if (null == character || !character.InField || returnTree.ContainsKey(character.No))
            {
                return session.Refuse(code, World.ErrorUnknown, "no character in the field");
            }
            if (!pyramids.TryGetValue(index, out modes) || mode < 0 || mode >= modes.Count)
            {
                return session.Refuse(code, World.ErrorUnknown, string.Format("no net pyramid {0} mode {1}", index, mode));
            }
            if (character.Level < modes[mode].MinLevel || character.Level > modes[mode].MaxLevel)
            {
                return session.Refuse(code, World.ErrorUnknown, string.Format("{0} at level {1} is not of net pyramid {2} mode {3}'s levels {4}~{5}",
                    character.Name, character.Level, index, mode, modes[mode].MinLevel, modes[mode].MaxLevel));
            }
            returnTree[character.No] = new Return { World = character.World, Terrain = character.Terrain, X = character.PositionX, Direction = character.DirectionX,
                Dungeon = index, Mode = mode, Type = "NetPyramid", StartTime = DateTime.Now };
            autoHuntOff.Remove(character.No);
            return null;
        }

        /// <summary>
        /// The wait room master's auto hunt button switches the room's auto hunt; the room hears its
        /// new state.
        /// </summary>
        private string CN_ChangeAutoHunt(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back) || back.Run || pyramidTree.ContainsKey(character.No))
            {
                return "no wait room";
            }
            bool on = autoHuntOff.Remove(character.No);     // off before: now on
            if (!on)
            {
                autoHuntOff.Add(character.No);
            }
            Writer writer = new Writer(Code.SN_ChangeAutoHunt);
            writer.Write(on);
            session.Send(writer);
            return string.Format("{0} switches its {1} wait room's auto hunt {2}", character.Name, back.Type, on ? "on" : "off");
        }

        /// <summary>
        /// An eye item of the run's mode, paid with the run's points and not in use: the points left,
        /// then the use to the run with its time (the character's eye items as they stand).
        /// </summary>
        private string QA_UseEyeItem(Session session, Reader reader)
        {
            int mode;
            int eye;
            reader.Read(out mode);
            reader.Read(out eye);
            Character character = session.Character;
            Pyramid pyramid;
            Return run;
            if (null == character || !pyramidTree.TryGetValue(character.No, out pyramid) || !returnTree.TryGetValue(character.No, out run))
            {
                return session.Refuse(Code.QA_UseEyeItem, World.ErrorUnknown, "no net pyramid run");
            }
            if (mode != run.Mode || !pyramids[run.Dungeon][mode].Eyes.Contains(eye))
            {
                return session.Refuse(Code.QA_UseEyeItem, World.ErrorUnknown, string.Format("no eye item {0} in net pyramid {1} mode {2}", eye, run.Dungeon, mode));
            }
            DateTime now = DateTime.Now;
            DateTime[] use;
            if (pyramid.Eyes.TryGetValue(eye, out use) && now < use[1])
            {
                return session.Refuse(Code.QA_UseEyeItem, World.ErrorUnknown, string.Format("eye item {0} is in use until {1:HH:mm:ss}", eye, use[1]));
            }
            if (pyramid.Point < eyePoints[eye])
            {
                return session.Refuse(Code.QA_UseEyeItem, World.ErrorUnknown, string.Format("{0} has {1} points, eye item {2} costs {3}", character.Name, pyramid.Point, eye, eyePoints[eye]));
            }
            pyramid.Point -= eyePoints[eye];
            pyramid.Eyes[eye] = new DateTime[] { now, now.AddSeconds(PyramidEyeSeconds) };
            Writer writer = Session.Ack(Code.QA_UseEyeItem);
            writer.Write(pyramid.Point);
            session.Send(writer);
            Writer used = new Writer(Code.SN_UseEyeItem);
            used.Write((int)character.No);
            used.Write(0);                    // option
            used.Write(eye);
            used.Write(character.Handle);     // its user, whose name the use message shows
            used.Write(pyramid.Eyes.Count);
            foreach (KeyValuePair<int, DateTime[]> item in pyramid.Eyes)
            {
                used.Write(item.Key);
                used.Write(item.Value[0]);
                used.Write(item.Value[1]);
            }
            session.Send(used);
            return string.Format("{0} uses eye item {1} for {2} points, {3} left, for {4}s", character.Name, eye, eyePoints[eye], pyramid.Point, PyramidEyeSeconds);
        }

        /// <summary>
        /// The wait room's master starts the run: into the pyramid's world, its one wave timed.
        /// </summary>
        private string QA_NetPyramidStart(Session session, Reader reader)
        {
            Character character = session.Character;
            Return back;
            if (null == character || !returnTree.TryGetValue(character.No, out back) || "NetPyramid" != back.Type || pyramidTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.QA_NetPyramidStart, World.ErrorUnknown, "no net pyramid wait room");
            }
            PyramidMode mode = pyramids[back.Dungeon][back.Mode];
            back.World = character.World;
            back.Terrain = character.Terrain;
            back.X = character.PositionX;
            back.Direction = character.DirectionX;
            back.StartTime = DateTime.Now;
            back.EndTime = back.StartTime.AddSeconds(PyramidWaveSeconds);
            pyramidTree[character.No] = new Pyramid { End = back.EndTime, Life = mode.Life, Point = mode.Point };
            session.Send(Session.Ack(Code.QA_NetPyramidStart));
            Warp(session, pyramidWorld, 1, 100, true);
            return string.Format("{0} starts net pyramid {1} mode {2} (world {3}) for {4}s", character.Name, back.Dungeon, back.Mode, pyramidWorld, PyramidWaveSeconds);
        }

        /// <summary>
        /// SN_DungeonSerialize's net pyramid part: the wave's times, the UI flags, the run so far (and
        /// no next), its grade, and no eye items.
        /// </summary>
        private string SerializePyramid(Session session, Writer writer, Return run)
        {
            Pyramid pyramid = pyramidTree[session.Character.No];
            writer.Write(run.StartTime);
            writer.Write(run.EndTime);
            writer.Write(true);
            writer.Write(false);
            writer.Write(1);
            writer.Write(pyramid.Life);
            writer.Write(pyramid.Point);
            writer.Write(pyramid.Kills * Combat.ExperiencePerLevel * pyramidMonsterLevel);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);                  // grade
            writer.Write(0);                  // eye items
            session.Send(writer);
            Writer wave = new Writer(Code.SN_NetPyramidWaveInfo);
            wave.Write(1);
            wave.Write((int)(run.EndTime - DateTime.Now).TotalSeconds);
            session.Send(wave);
            return string.Format("{0} is in net pyramid {1} mode {2}, wave 1 until {3:HH:mm:ss}", session.Character.Name, run.Dungeon, run.Mode, run.EndTime);
        }

        /// <summary>
        /// After each request of a character in its run: points for the monsters killed since, then
        /// the clear once all are down or the fail when the wave's time is up.
        /// </summary>
        private string StepPyramid(Session session)
        {
            Character character = session.Character;
            Pyramid pyramid;
            Return run;
            if (null == character || !pyramidTree.TryGetValue(character.No, out pyramid) || pyramidWorld != character.World
                || !returnTree.TryGetValue(character.No, out run))
            {
                return null;
            }
            string fall = null;
            if (pyramid.Fallen != (0 >= character.Health))
            {
                pyramid.Fallen = !pyramid.Fallen;
                if (pyramid.Fallen && 0 < pyramid.Life)
                {
                    Writer life = new Writer(Code.SN_NetPyramidDecrementLife);
                    life.Write(pyramid.Life);
                    life.Write(1);
                    life.Write(--pyramid.Life);
                    session.Send(life);
                    fall = string.Format("net pyramid: {0} falls, {1} lives left", character.Name, pyramid.Life);
                }
            }
            List<uint> standing = server.Part<Combat>().Handles(session.Channel, pyramidWorld);
            if (null == pyramid.Monsters)
            {
                pyramid.Monsters = standing;
                return fall;
            }
            string note = fall;
            pyramid.Monsters.FindAll(handle => !standing.Contains(handle)).ForEach(handle => pyramid.Down.Add(handle));
            int killed = pyramid.Down.Count;
            if (killed > pyramid.Kills)
            {
                int origin = pyramid.Point;
                int add = (killed - pyramid.Kills) * PyramidKillPoint;
                pyramid.Kills = killed;
                pyramid.Point += add;
                Writer point = new Writer(Code.SN_NetPyramidAddPoint);
                point.Write(origin);
                point.Write(add);
                point.Write(pyramid.Point);
                session.Send(point);
                note = (null == fall ? "" : fall + "; ") + string.Format("net pyramid: {0} has {1} of {2} monsters down, {3} points", character.Name, killed, pyramid.Monsters.Count, pyramid.Point);
            }
            bool clear = killed == pyramid.Monsters.Count;
            if (!clear && DateTime.Now < pyramid.End)
            {
                return note;
            }
            PyramidMode mode = pyramids[run.Dungeon][run.Mode];
            int[] reward = pyramidRewards[mode.Reward];
            Items.Transaction transaction = new Items.Transaction(character);
            bool rewarded = clear && Items.Fits(character, (ushort)reward[0], 1);
            if (rewarded)
            {
                Items.Put(server.World, character, (ushort)reward[0], 1, transaction);
                transaction.Send(session);
            }
            pyramidTree.Remove(character.No);
            Writer writer = new Writer(Code.SN_NetPyramidClear);
            writer.Write(1);                  // the wave reached
            writer.Write(pyramid.Life);
            writer.Write(pyramid.Point);
            writer.Write(killed * Combat.ExperiencePerLevel * pyramidMonsterLevel);
            writer.Write(rewarded ? 4 : 0);   // ThemaDungeon.Reward.RewardType Item, or None
            writer.Write(0);                  // gold leaf
            writer.Write(rewarded ? reward[0] : 0);
            writer.Write(rewarded ? 1 : 0);
            writer.Write(0);                  // period
            session.Send(writer);
            return string.Format("{0}{1} {2} with {3} points{4}", null == note ? "net pyramid: " : note + "; ", character.Name,
                clear ? "clears the wave" : "runs out of time", pyramid.Point, rewarded ? ", reward " + reward[0] + " x1" : ", no reward");
        }
    }
}
