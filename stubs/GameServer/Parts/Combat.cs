// Stands in for the game server's fights (Logic.NProtocol.NState.NRun.NSkill and NResult, and the
// monsters and drops of NWorld): the monsters of the shipped Arrange sheet stand in their world once
// a character opens it; the player's basic attack (NSkill.CN_UseBase) is answered (SN_UseSkill) and
// hits the monsters it names (NResult.SN_AttackDamage); one that has no health left dies
// (NWorld.SN_ActionExtra, Dead), leaves and drops its item, which its killer picks up where it
// stands (NWorld.SN_PickStuff, and the item into the bag in one item transaction). Each kill adds to
// the killer's fever point (NWorld.SN_ChangeFeverBuffPoint); its fever buff of the FeverBuff sheet
// (the free one, or one it bought for money, QA_BuyFeverBuff) is used once the point is full
// (QA_UseFeverBuff, then SN_UseFeverBuff); a fever potion adds its gauge to the point (NItem.QA_UseFeverBuffPotion),
// and the field entry tells the point and the fever buffs. A monster hit and left alive strikes back; a character
// without health dies, and revives where it lies (NWorld.CQ_ReviveReturn), or there at once for the
// revive items of its world's CashRevive row of the Item type (NWorld.CQ_ReviveItem). A skill used from its
// button (NSkill.CN_UseAdvance) whose state's Result row has a Totem calculate summons that row's
// totem dummy (SN_EnterShape type 5, its master the user) for the row's time length; its state runs
// for its Activator row's time, unless the user skips it (NSkill.CN_SkipActivator, answered by
// SN_SkipActivator), which ends it at once, or chooses the side it goes on with (NSkill.CN_ChoiceActivator,
// printed, no answer). A monster touched (NWorld.CQ_CollideInHorizontal, CQ_CollideInVertical)
// strikes for its collide attack, and the character is unbeatable to touches for a while
// (NResult.SN_UnbeatableCollide).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using SkillCode = Logic.NProtocol.NCode.Game.Skill;
using ResultCode = Logic.NProtocol.NCode.Game.Result;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Combat : IPart
    {
        /// <summary>
        /// A monster or a drop standing in a world of a channel.
        /// </summary>
        private class Thing
        {
            public uint Handle;
            public ushort Dummy;
            public World.Channel Channel;
            public ushort World;
            public ushort Terrain;
            public int X;
            public bool Right;
            public long Health;
            public long MaxHealth;
            // A drop: its item and who may pick it up.
            public ushort ItemIndex;
            public uint Owner;
            // A slain monster: when it stands again.
            public DateTime RegenTime;
        }

        /// <summary>
        /// A monster's health for each of its levels, the damage of a hit for each point of the
        /// job's attack rate and level, how near a character picks up a drop, the experience that
        /// a monster gives for each of its levels, and what a monster
        /// of a dummy leaves: the drop's dummy and the item code in it.
        /// </summary>
        public const int HealthPerLevel = 20;
        public const int AttackPerRate = 4;
        public const int PickRange = 40;
        public const int ExperiencePerLevel = 60;
        private readonly Dictionary<ushort, KeyValuePair<ushort, string>> dropTree = new Dictionary<ushort, KeyValuePair<ushort, string>>()
        {
            { 22201, new KeyValuePair<ushort, string>(22202, "SnailShell") },
        };

        private Server server;
        private readonly List<Thing> things = new List<Thing>();
        private readonly HashSet<string> spawned = new HashSet<string>();
        private readonly List<Thing> slain = new List<Thing>();
        private readonly Dictionary<ushort, int> regenTree = new Dictionary<ushort, int>();
        // Each monster dummy's strike (its collide attack's least damage), and the characters dead.
        private readonly Dictionary<ushort, int> strikeTree = new Dictionary<ushort, int>();
        private readonly HashSet<long> dead = new HashSet<long>();
        // The damage each character has dealt (the expedition's ranking counts it).
        public readonly Dictionary<long, long> DamageTree = new Dictionary<long, long>();
        // The monsters each character has slain (the quest dungeon's kill count counts them).
        public readonly Dictionary<long, int> KillTree = new Dictionary<long, int>();
        private readonly Dictionary<ushort, int> levelTree = new Dictionary<ushort, int>();
        private readonly Dictionary<string, ushort> dummyTree = new Dictionary<string, ushort>();
        private readonly Dictionary<string, ushort> worldTree = new Dictionary<string, ushort>();
        private readonly Dictionary<ushort, int> attackRateTree = new Dictionary<ushort, int>();
        private readonly HashSet<ushort> skillSet = new HashSet<ushort>();
        private readonly Dictionary<int, long> levelExperienceTree = new Dictionary<int, long>();
        // Each CashRevive row of the Item type (by its code), and each world's (its World row's
        // CashRevive): the item, the hyper item (0 for none) and how many of them a revive takes.
        public class ItemRevive
        {
            public ushort Item;
            public ushort Hyper;
            public int Cost;
        }

        public readonly Dictionary<string, ItemRevive> ItemReviveTree = new Dictionary<string, ItemRevive>();
        private readonly Dictionary<ushort, ItemRevive> itemReviveTree = new Dictionary<ushort, ItemRevive>();

        /// <summary>
        /// A fever buff row: its price, the level it needs, the point that fills it and the chance
        /// (percent) of its max mode.
        /// </summary>
        private class Fever
        {
            public int Money;
            public int Level;
            public int MaxPoint;
            public int MaxChance;
        }

        private readonly SortedDictionary<ushort, Fever> feverTree = new SortedDictionary<ushort, Fever>();
        private ushort freeFever;
        // Each character's fever point and fever buff, by character number.
        private readonly Dictionary<long, int> feverPointTree = new Dictionary<long, int>();
        private readonly Dictionary<long, ushort> feverTreeByCharacter = new Dictionary<long, ushort>();
        private readonly Random random = new Random();

        /// <summary>
        /// A summoned totem: where it stands, whose it is and when it leaves.
        /// </summary>
        private class Totem
        {
            public uint Handle;
            public ushort Dummy;
            public uint Master;
            public World.Channel Channel;
            public ushort World;
            public ushort Terrain;
            public int X;
            public bool Right;
            public DateTime LeaveTime;
        }

        // The skills whose result summons a totem: its dummy and time length (ms), by skill index.
        private readonly Dictionary<ushort, KeyValuePair<ushort, int>> totemSkillTree = new Dictionary<ushort, KeyValuePair<ushort, int>>();
        private readonly List<Totem> totems = new List<Totem>();
        // Each skill's state time (its Activator row's, ms), and the skill each character runs
        // with the time its state ends.
        private readonly Dictionary<ushort, int> stateTimeTree = new Dictionary<ushort, int>();
        private readonly Dictionary<long, KeyValuePair<ushort, DateTime>> runningTree = new Dictionary<long, KeyValuePair<ushort, DateTime>>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                ushort index = ushort.Parse(row["Index"]);
                dummyTree[row["Code"]] = index;
                if ("Monster" == row["Type"])
                {
                    levelTree[index] = int.Parse(row["Monster.Level"]);
                    string regen;
                    regenTree[index] = row.TryGetValue("RegenTime", out regen) && 0 < regen.Length ? int.Parse(regen) : 0;
                    string strike;
                    strikeTree[index] = row.TryGetValue("Monster.CollideAttack.DamageMinimum", out strike) && 0 < strike.Length ? int.Parse(strike) : 0;
                }
            }
            Dictionary<string, ushort> itemIndexTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                itemIndexTree[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("CashRevive"))
            {
                string item;
                if ("Item" != row["Type"] || !row.TryGetValue("ReviveItem", out item) || !itemIndexTree.ContainsKey(item))
                {
                    continue;
                }
                string hyper;
                ItemReviveTree[row["Code"]] = new ItemRevive()
                {
                    Item = itemIndexTree[item],
                    Hyper = row.TryGetValue("HyperReviveItem", out hyper) && itemIndexTree.ContainsKey(hyper) ? itemIndexTree[hyper] : (ushort)0,
                    Cost = int.Parse(row["ItemReviveInfo[0].ItemCost"]),
                };
            }
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                worldTree[row["Code"]] = ushort.Parse(row["Index"]);
                string cashRevive;
                if (row.TryGetValue("CashRevive", out cashRevive) && ItemReviveTree.ContainsKey(cashRevive))
                {
                    itemReviveTree[ushort.Parse(row["Index"])] = ItemReviveTree[cashRevive];
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Job"))
            {
                attackRateTree[ushort.Parse(row["Index"])] = int.Parse(row["StatAttackRate"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Level"))
            {
                levelExperienceTree[int.Parse(row["Index"])] = long.Parse(row["Experience"]);
            }
            Dictionary<string, KeyValuePair<ushort, int>> totemResults = new Dictionary<string, KeyValuePair<ushort, int>>();
            foreach (Dictionary<string, string> row in Sheet.Read("Result"))
            {
                if ("Totem" == row["Hit[0].Calculate.Type"])
                {
                    totemResults[row["Code"]] = new KeyValuePair<ushort, int>(dummyTree[row["Hit[0].Calculate.Totem.Dummy"]], int.Parse(row["Hit[0].Calculate.Totem.TimeLength"]));
                }
            }
            Dictionary<string, int> activatorTree = new Dictionary<string, int>();
            foreach (Dictionary<string, string> row in Sheet.Read("Activator"))
            {
                activatorTree[row["Code"]] = int.Parse(row["TotalTimeLength"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Skill"))
            {
                skillSet.Add(ushort.Parse(row["Index"]));
                int stateTime;
                if (activatorTree.TryGetValue(row["Active.State[0].Activator"], out stateTime))
                {
                    stateTimeTree[ushort.Parse(row["Index"])] = stateTime;
                }
                KeyValuePair<ushort, int> totem;
                if (totemResults.TryGetValue(row["Active.State[0].Result"], out totem))
                {
                    totemSkillTree[ushort.Parse(row["Index"])] = totem;
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("FeverBuff"))
            {
                Fever fever = new Fever();
                fever.Money = int.Parse(row["Money"]);
                fever.Level = int.Parse(row["PCLevel"]);
                fever.MaxPoint = int.Parse(row["MaxPoint"]);
                fever.MaxChance = int.Parse(row["MaxMode.Probability"]);
                ushort index = ushort.Parse(row["Index"]);
                feverTree[index] = fever;
                if (0 == fever.Money)
                {
                    freeFever = index;
                }
            }
            server.Game(SkillCode.CN_UseBase, CN_UseBase);
            server.Game(SkillCode.CN_UseAdvance, CN_UseAdvance);
            server.Game(SkillCode.CN_SkipActivator, CN_SkipActivator);
            server.Game(SkillCode.CN_ChoiceActivator, CN_ChoiceActivator);
            server.Game(WorldCode.QA_BuyFeverBuff, QA_BuyFeverBuff);
            server.Game(WorldCode.QA_UseFeverBuff, QA_UseFeverBuff);
            server.Game(Logic.NProtocol.NCode.Game.Item.QA_UseFeverBuffPotion, QA_UseFeverBuffPotion);
            server.Game(WorldCode.CQ_ReviveReturn, CQ_ReviveReturn);
            server.Game(WorldCode.CQ_ReviveItem, CQ_ReviveItem);
            server.Game(WorldCode.CQ_CollideInHorizontal, CQ_CollideInHorizontal);
            server.Game(WorldCode.CQ_CollideInVertical, CQ_CollideInVertical);
            server.OnAfter(After);
        }

        private List<Session> here(World.Channel channel, ushort world)
        {
            return server.Sessions(EKind.Game).FindAll(s => null != s.Character && s.Character.InField && s.Channel == channel && s.Character.World == world);
        }

        private void send(Thing thing, Writer writer)
        {
            foreach (Session session in here(thing.Channel, thing.World))
            {
                session.Send(writer);
            }
        }

        /// <summary>
        /// The handles of the monsters and drops that stand in a world of a channel.
        /// </summary>
        internal List<uint> Handles(World.Channel channel, ushort world)
        {
            return things.FindAll(t => t.Channel == channel && t.World == world).ConvertAll(t => t.Handle);
        }

        /// <summary>
        /// After a world's sync its monsters stand there (the Arrange rows, the first time) and the
        /// character meets them and the drops; after any other request of a character in the field
        /// the slain monsters due stand again, or it picks up the drops of its own where it stands.
        /// </summary>
        private string After(Session session, uint code)
        {
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return null;
            }
            if (WorldCode.CN_Sync == code)
            {
                spawn(session.Channel, character.World);
                List<Thing> seen = things.FindAll(t => t.Channel == session.Channel && t.World == character.World);
                foreach (Thing thing in seen)
                {
                    enter(session, thing);
                }
                foreach (Totem totem in totems.FindAll(t => t.Channel == session.Channel && t.World == character.World))
                {
                    enter(session, totem);
                }
                return string.Format("{0} meets {1} monsters and drops", character.Name, seen.Count);
            }
            return regen() ?? leave() ?? pick(session);
        }

        /// <summary>
        /// The slain monsters whose dummy's regen time (milliseconds) has passed stand again where
        /// they stood, at full health, for those in their world to meet.
        /// </summary>
        private string regen()
        {
            List<Thing> due = slain.FindAll(t => t.RegenTime <= DateTime.Now);
            foreach (Thing monster in due)
            {
                slain.Remove(monster);
                monster.Handle = server.World.NewHandle();
                monster.Health = monster.MaxHealth;
                things.Add(monster);
                foreach (Session session in here(monster.Channel, monster.World))
                {
                    enter(session, monster);
                }
            }
            return 0 == due.Count ? null : string.Format("{0} monsters stand again", due.Count);
        }

        private void spawn(World.Channel channel, ushort worldIndex)
        {
            if (!spawned.Add(channel.InfraIndex + "/" + worldIndex))
            {
                return;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Arrange"))
            {
                ushort dummy;
                ushort world;
                if (!worldTree.TryGetValue(row["World"], out world) || world != worldIndex || !dummyTree.TryGetValue(row["Dummy"], out dummy) || !levelTree.ContainsKey(dummy))
                {
                    continue;
                }
                Thing monster = new Thing();
                monster.Handle = server.World.NewHandle();
                monster.Dummy = dummy;
                monster.Channel = channel;
                monster.World = world;
                monster.Terrain = ushort.Parse(row["Terrain"]);
                monster.X = int.Parse(row["X"]);
                monster.Right = bool.Parse(row["Direction"]);
                monster.MaxHealth = HealthPerLevel * levelTree[dummy];
                monster.Health = monster.MaxHealth;
                things.Add(monster);
            }
        }

        /// <summary>
        /// A monster or drop as NWorld.SN_EnterShape (type 1 or 2, Dummy, then Aggro or Stuff),
        /// SN_EnterStatus (buffs, maximum health and mana) and SN_EnterAction (standing where it
        /// is, then its health and mana) read it.
        /// </summary>
        private void enter(Session to, Thing thing)
        {
            bool monster = 0 == thing.ItemIndex;
            Writer shape = new Writer(WorldCode.SN_EnterShape);
            shape.Write(thing.Handle);
            shape.Write((byte)(monster ? 1 : 2));
            shape.Write(thing.Dummy);
            if (monster)
            {
                shape.Write(0u);              // aggro: top agent, value
                shape.Write(0);
            }
            else
            {
                shape.Write(thing.Owner);
                shape.Write(0u);              // from agent
                shape.Write((byte)2);         // an item
                shape.Write((short)thing.ItemIndex);
            }
            to.Send(shape);

            Writer status = new Writer(WorldCode.SN_EnterStatus);
            if (monster)
            {
                status.Write((ushort)0);      // buffs
                status.Write(thing.MaxHealth);
                status.Write(0);
            }
            to.Send(status);

            Writer action = new Writer(WorldCode.SN_EnterAction);
            action.Write(thing.Terrain);
            action.Write((byte)1);            // Stand, on land, no extra
            action.Write((byte)1);
            action.Write((byte)1);
            action.Write(0UL);
            action.Write(thing.X);
            action.Write(thing.Right);
            action.Write((ushort)0);          // motion, overwrite
            action.Write(false);
            if (monster)
            {
                action.Write(thing.Health);
                action.Write(0);
            }
            to.Send(action);
        }

        /// <summary>
        /// The basic attack: tick, where the character stands, its facing, the skill and its target
        /// (positions, then the agents it hit). A skill that the tables lack is refused with its
        /// index; else each named monster of the character's world loses the job's attack, and one
        /// left without health dies and drops.
        /// </summary>
        private string CN_UseBase(Session session, Reader reader)
        {
            ulong tick;
            int x;
            int y;
            bool right;
            ushort skillIndex;
            byte count;
            reader.Read(out tick);
            reader.Read(out x);
            reader.Read(out y);
            reader.Read(out right);
            reader.Read(out skillIndex);
            reader.Read(out count);
            for (int i = 0; i < count; i++)
            {
                reader.Read(out x);
                reader.Read(out y);
            }
            reader.Read(out count);
            List<uint> targets = new List<uint>();
            for (int i = 0; i < count; i++)
            {
                uint handle;
                reader.Read(out handle);
                targets.Add(handle);
            }
            Character character = session.Character;
            if (null == character || !character.InField || !skillSet.Contains(skillIndex) || dead.Contains(character.No))
            {
                return refuseSkill(session, skillIndex);
            }
            character.DirectionX = right;
            Writer use = Session.Ack(SkillCode.SN_UseSkill);
            use.Write(character.Handle);
            use.Write(skillIndex);
            foreach (Session other in here(session.Channel, character.World))
            {
                other.Send(use);
            }

            int attackRate;
            attackRateTree.TryGetValue(character.Job, out attackRate);
            int damage = AttackPerRate * attackRate * character.Level;
            List<string> hits = new List<string>();
            foreach (uint handle in targets)
            {
                Thing monster = things.Find(t => t.Handle == handle && 0 == t.ItemIndex && t.Channel == session.Channel && t.World == character.World);
                if (null == monster)
                {
                    continue;
                }
                monster.Health = Math.Max(0, monster.Health - damage);
                DamageTree[character.No] = (DamageTree.TryGetValue(character.No, out long dealt) ? dealt : 0) + damage;
                Writer hit = new Writer(ResultCode.SN_AttackDamage);
                hit.Write(character.Handle);
                hit.Write(monster.Handle);
                hit.Write(tick);
                hit.Write(Logic.NFeature.NResult.AttackDamage.Normal);
                hit.Write(monster.Health);
                hit.Write(damage);
                hit.Write(0u);                // attacked item, its carry
                hit.Write(0);
                hit.Write((byte)0);           // attack type, stiffness, danger, counter
                hit.Write(0);
                hit.Write(false);
                hit.Write(0);
                send(monster, hit);
                hits.Add(string.Format("{0} for {1}, health {2}/{3}{4}", monster.Handle, damage, monster.Health, monster.MaxHealth, 0 < monster.Health ? ", " + strike(session, monster, tick, character.PositionX) : ", " + die(monster, character, tick) + ", " + gain(session, ExperiencePerLevel * levelTree[monster.Dummy]) + ", " + feverPoint(session, 1)));
            }
            return string.Format("{0} uses skill {1} at {2}: {3}", character.Name, skillIndex, x, 0 == hits.Count ? "hits nothing" : "hits " + string.Join("; ", hits));
        }

        /// <summary>
        /// A monster hit and still alive strikes its attacker back for its strike's damage; a
        /// character left without health dies (the Dead extra) where it stands, at x: with a knock
        /// back base that ends there, so a walk of its client stops (NWorld.SN_ActionBaseExtra).
        /// </summary>
        private string strike(Session session, Thing monster, ulong tick, int x)
        {
            Character character = session.Character;
            int damage = strikeTree[monster.Dummy];
            if (0 == damage)
            {
                return "it strikes nothing";
            }
            character.Health = Math.Max(0, character.Health - damage);
            Writer hit = new Writer(ResultCode.SN_AttackDamage);
            hit.Write(monster.Handle);
            hit.Write(character.Handle);
            hit.Write(tick);
            hit.Write(Logic.NFeature.NResult.AttackDamage.Normal);
            hit.Write(character.Health);
            hit.Write(damage);
            hit.Write(0u);
            hit.Write(0);
            hit.Write((byte)0);
            hit.Write(0);
            hit.Write(false);
            hit.Write(0);
            send(monster, hit);
            if (0 < character.Health)
            {
                return string.Format("it strikes back for {0}, {1} health {2}", damage, character.Name, character.Health);
            }
            dead.Add(character.No);
            Writer extra = new Writer(WorldCode.SN_ActionBaseExtra);
            extra.Write(character.Handle);
            extra.Write(character.Terrain);
            extra.Write((byte)5);             // KnockBack (the one base of the server's that its client takes
            extra.Write(tick);                // over its own): from tick and x to tick and x, facing
            extra.Write(x);
            extra.Write(tick);
            extra.Write(x);
            extra.Write(character.DirectionX);
            extra.Write((byte)2);             // Dead: from tick, no auto revive, no special death
            extra.Write(tick);
            extra.Write(false);
            extra.Write(false);
            extra.Write((byte)0);
            send(monster, extra);
            return string.Format("it strikes back for {0}, {1} dies", damage, character.Name);
        }

        // How long a character struck by a touch is unbeatable to touches (server ticks), and until
        // when each character is.
        public const ulong UnbeatableCollideTick = 2000;
        private readonly Dictionary<long, ulong> unbeatableTree = new Dictionary<long, ulong>();

        private string CQ_CollideInHorizontal(Session session, Reader reader)
        {
            ulong tick;
            int x;
            bool right;
            uint attacker;
            uint defender;
            reader.Read(out tick);
            reader.Read(out x);
            reader.Read(out right);
            reader.Read(out attacker);
            reader.Read(out defender);
            return collide(session, WorldCode.CQ_CollideInHorizontal, tick, attacker, defender, x, "at " + x);
        }

        private string CQ_CollideInVertical(Session session, Reader reader)
        {
            ulong tick;
            int y;
            uint attacker;
            uint defender;
            reader.Read(out tick);
            reader.Read(out y);
            reader.Read(out attacker);
            reader.Read(out defender);
            return collide(session, WorldCode.CQ_CollideInVertical, tick, attacker, defender, null == session.Character ? 0 : session.Character.PositionX, "at height " + y);
        }

        /// <summary>
        /// The character touched a monster (NWorld.CQ_CollideIn...: the monster, then the character):
        /// the ack, the monster's collide attack strikes it (as its strike back), and, alive, it is
        /// unbeatable to touches for UnbeatableCollideTick, blinking, as those around are told
        /// (NResult.SN_UnbeatableCollide). A touch for another character, by a dead or still unbeatable
        /// character is refused; one of no monster of its world (the client's touch of the world it has
        /// just left, kept until its unbeatable time ends) is left unanswered.
        /// </summary>
        private string collide(Session session, uint code, ulong tick, uint attacker, uint defender, int x, string where)
        {
            Character character = session.Character;
            if (null == character || !character.InField || defender != character.Handle)
            {
                return session.Refuse(code, World.ErrorUnknown, "no character of this client touched");
            }
            Thing monster = things.Find(t => t.Handle == attacker && 0 == t.ItemIndex && t.Channel == session.Channel && t.World == character.World);
            if (null == monster)
            {
                return string.Format("{0} touches no monster {1} of world {2}: left unanswered (one of a world it left)", character.Name, attacker, character.World);
            }
            ulong until;
            if (dead.Contains(character.No) || (unbeatableTree.TryGetValue(character.No, out until) && tick < until))
            {
                return session.Refuse(code, World.ErrorUnknown, character.Name + " is dead or unbeatable");
            }
            session.Send(Session.Ack(code));
            string struck = strike(session, monster, tick, x);
            if (dead.Contains(character.No))
            {
                return string.Format("{0} touches monster {1} {2}, {3}", character.Name, attacker, where, struck);
            }
            unbeatableTree[character.No] = tick + UnbeatableCollideTick;
            Writer unbeatable = new Writer(ResultCode.SN_UnbeatableCollide);
            unbeatable.Write(character.Handle);
            unbeatable.Write(tick);
            unbeatable.Write(tick + UnbeatableCollideTick);
            unbeatable.Write(true);
            send(monster, unbeatable);
            return string.Format("{0} touches monster {1} {2}, {3}, unbeatable until {4}", character.Name, attacker, where, struck, tick + UnbeatableCollideTick);
        }

        /// <summary>
        /// A dead character revives where it lies, with the world's full health and mana: the
        /// ack, then its normal extra and its health (NResult.SN_Resource) to those around. One
        /// not dead is refused.
        /// </summary>
        private string CQ_ReviveReturn(Session session, Reader reader)
        {
            ulong tick;
            ushort terrain;
            int x;
            bool right;
            bool buffFreezer;
            reader.Read(out tick);
            reader.Read(out terrain);
            reader.Read(out x);
            reader.Read(out right);
            reader.Read(out buffFreezer);
            Character character = session.Character;
            if (null == character || !dead.Contains(character.No))
            {
                return session.Refuse(WorldCode.CQ_ReviveReturn, World.ErrorUnknown, "no dead character to revive");
            }
            session.Send(Session.Ack(WorldCode.CQ_ReviveReturn));
            Revive(session);
            return string.Format("{0} revives at {1} with health {2}", character.Name, x, character.Health);
        }

        /// <summary>
        /// A dead character revives where it lies for its world's revive items (the hyper item
        /// when asked), answered by SA_ReviveItem; a world without a revive by items is refused.
        /// </summary>
        private string CQ_ReviveItem(Session session, Reader reader)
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
            ItemRevive revive;
            if (null == character || !itemReviveTree.TryGetValue(character.World, out revive) || (useHyper && 0 == revive.Hyper))
            {
                return session.Refuse(WorldCode.SA_ReviveItem, World.ErrorUnknown, "no revive by items in this world");
            }
            return ReviveByItems(session, WorldCode.SA_ReviveItem, useHyper ? revive.Hyper : revive.Item, revive.Cost, "at " + x);
        }

        /// <summary>
        /// A dead character's revive for cost of that item row (the world's, an elite dungeon's, …):
        /// the items off the bag (an item transaction), the answer's ack, then the revive as below.
        /// One not dead, or a bag with fewer of them, is refused.
        /// </summary>
        public string ReviveByItems(Session session, uint answer, ushort index, int cost, string where)
        {
            Character character = session.Character;
            if (!dead.Contains(character.No))
            {
                return session.Refuse(answer, World.ErrorUnknown, character.Name + " is not dead");
            }
            int held = Items.Total(character, index);
            if (held < cost)
            {
                return session.Refuse(answer, World.ErrorUnknown, string.Format("{0} holds {1} of item {2}, a revive takes {3}", character.Name, held, index, cost));
            }
            Items.Transaction transaction = new Items.Transaction(character);
            for (int left = cost; 0 < left; )
            {
                Item item = character.Bag.Find(each => each.Index == index);
                int take = Math.Min(left, item.Count);
                Items.Take(character, item, take, transaction);
                left -= take;
            }
            transaction.Send(session);
            session.Send(Session.Ack(answer));
            Revive(session);
            return string.Format("{0} revives {1} for {2} of item {3}, {4} left, health {5}", character.Name, where, cost, index, Items.Total(character, index), character.Health);
        }

        /// <summary>
        /// A dead character stands again where it lies with the world's full health and mana, as
        /// those in its world see (the expedition's revives too); false for one not dead.
        /// </summary>
        public bool Revive(Session session)
        {
            Character character = session.Character;
            if (null == character || !dead.Remove(character.No))
            {
                return false;
            }
            character.Health = server.World.StartHealth;
            character.Mana = server.World.StartMana;
            foreach (Session other in here(session.Channel, character.World))
            {
                Writer extra = new Writer(WorldCode.SN_ActionExtra);
                extra.Write(character.Handle);
                extra.Write((byte)1);         // Normal
                other.Send(extra);
                other.Send(Items.Resource(character));
            }
            return true;
        }

        /// <summary>
        /// The monster dies (the Dead extra), leaves, and its drop enters where it stood, for its
        /// killer to pick up.
        /// </summary>
        private string die(Thing monster, Character killer, ulong tick)
        {
            Writer dead = new Writer(WorldCode.SN_ActionExtra);
            dead.Write(monster.Handle);
            dead.Write((byte)2);              // Dead: from tick, no auto revive, no special death
            dead.Write(tick);
            dead.Write(false);
            dead.Write(false);
            dead.Write((byte)0);
            send(monster, dead);
            Writer leave = new Writer(WorldCode.SN_Leave);
            leave.Write(monster.Handle);
            send(monster, leave);
            things.Remove(monster);
            KillTree[killer.No] = (KillTree.TryGetValue(killer.No, out int kills) ? kills : 0) + 1;
            string counted = server.Part<Quest>().Kill(killer, monster.Dummy);
            counted += server.Part<MiniDungeon>().Kill(killer, ExperiencePerLevel * levelTree[monster.Dummy]);
            if (0 < regenTree[monster.Dummy])
            {
                monster.RegenTime = DateTime.Now.AddMilliseconds(regenTree[monster.Dummy]);
                slain.Add(monster);
            }

            KeyValuePair<ushort, string> drop;
            Items.Row row = null;
            if (!dropTree.TryGetValue(monster.Dummy, out drop) || null == (row = findItem(drop.Value)))
            {
                return "dies" + counted;
            }
            Thing stuff = new Thing();
            stuff.Handle = server.World.NewHandle();
            stuff.Dummy = drop.Key;
            stuff.Channel = monster.Channel;
            stuff.World = monster.World;
            stuff.Terrain = monster.Terrain;
            stuff.X = monster.X;
            stuff.ItemIndex = row.Index;
            stuff.Owner = killer.Handle;
            things.Add(stuff);
            foreach (Session session in here(stuff.Channel, stuff.World))
            {
                enter(session, stuff);
            }
            return string.Format("dies and drops {0} ({1}) at {2}", row.Code, stuff.Handle, stuff.X) + counted;
        }

        /// <summary>
        /// The killer gains the experience (NResult.SN_Experience); reaching its level's
        /// experience (the Level sheet) it goes up a level with the rest (SN_Level), and the others
        /// there see its new level (SN_ChangeLevel).
        /// </summary>
        private string gain(Session session, int experience)
        {
            Character character = session.Character;
            experience += experience * server.Part<HotTime>().Percent(Logic.HotTimeType.Type.Etc_Percent_Add_Exp) / 100;
            character.Experience += experience;
            long need;
            if (!levelExperienceTree.TryGetValue(character.Level, out need) || character.Experience < need || !levelExperienceTree.ContainsKey(character.Level + 1))
            {
                Writer writer = new Writer(ResultCode.SN_Experience);
                writer.Write(experience);
                writer.Write(experience);
                writer.Write(0);              // party experience
                writer.Write(character.Experience);
                session.Send(writer);
                return string.Format("{0} gains {1} experience, {2}", character.Name, experience, character.Experience);
            }
            character.Experience -= need;
            character.Level++;
            Writer level = new Writer(ResultCode.SN_Level);
            level.Write(character.Level);
            level.Write(experience);
            level.Write(character.Experience);
            session.Send(level);
            foreach (Session other in here(session.Channel, character.World).FindAll(s => s != session))
            {
                Writer change = new Writer(ResultCode.SN_ChangeLevel);
                change.Write(character.Handle);
                change.Write(character.Level);
                other.Send(change);
            }
            string blessing = server.Part<User>().UpdateBlessing(session);
            return string.Format("{0} gains {1} experience and reaches level {2}, {3}", character.Name, experience, character.Level, character.Experience) + (null != blessing ? ", blessing " + blessing : "");
        }

        /// <summary>
        /// The character's fever point changes by the amount, kept within 0 and the point that
        /// fills its fever buff.
        /// </summary>
        private string feverPoint(Session session, int amount)
        {
            Character character = session.Character;
            int point;
            feverPointTree.TryGetValue(character.No, out point);
            Fever fever;
            int max = feverTree.TryGetValue(activeFever(character), out fever) ? fever.MaxPoint : 0;
            point = Math.Max(0, Math.Min(max, point + amount));
            feverPointTree[character.No] = point;
            Writer writer = new Writer(WorldCode.SN_ChangeFeverBuffPoint);
            writer.Write(point);
            session.Send(writer);
            return string.Format("fever point {0}/{1}", point, max);
        }

        private ushort activeFever(Character character)
        {
            ushort index;
            return feverTreeByCharacter.TryGetValue(character.No, out index) ? index : freeFever;
        }

        /// <summary>
        /// A fever buff of the sheet that the character's level reaches, for its price in money,
        /// becomes its fever buff; one it cannot pay for is refused.
        /// </summary>
        private string QA_BuyFeverBuff(Session session, Reader reader)
        {
            ushort index;
            reader.Read(out index);
            Character character = session.Character;
            Fever fever;
            if (null == character || !feverTree.TryGetValue(index, out fever) || character.Level < fever.Level)
            {
                return session.Refuse(WorldCode.QA_BuyFeverBuff, World.ErrorUnknown, "no fever buff " + index + " to buy");
            }
            if (character.Money < fever.Money)
            {
                return session.Refuse(WorldCode.QA_BuyFeverBuff, World.ErrorUnknown, string.Format("not enough money ({0} < {1})", character.Money, fever.Money));
            }
            character.Money -= fever.Money;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            feverTreeByCharacter[character.No] = index;
            Writer writer = Session.Ack(WorldCode.QA_BuyFeverBuff);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} buys fever buff {1} for {2}, money {3}", character.Name, index, fever.Money, character.Money);
        }

        /// <summary>
        /// A full fever point starts the character's fever buff (NWorld.SN_UseFeverBuff, in its
        /// max mode by the row's chance, from its client's last tick) and empties the point; a
        /// point not full is refused.
        /// </summary>
        private string QA_UseFeverBuff(Session session, Reader reader)
        {
            Character character = session.Character;
            Fever fever;
            int point = 0;
            if (null == character || !feverTree.TryGetValue(activeFever(character), out fever) || !feverPointTree.TryGetValue(character.No, out point) || point < fever.MaxPoint)
            {
                return session.Refuse(WorldCode.QA_UseFeverBuff, World.ErrorUnknown, string.Format("fever point {0} not full", point));
            }
            bool max = random.Next(100) < fever.MaxChance;
            session.Send(Session.Ack(WorldCode.QA_UseFeverBuff));
            Writer writer = new Writer(WorldCode.SN_UseFeverBuff);
            writer.Write(max);
            writer.Write(character.PositionTick);
            session.Send(writer);
            return string.Format("{0} uses fever buff {1}{2}, {3}", character.Name, activeFever(character), max ? " in max mode" : string.Empty, feverPoint(session, -point));
        }

        /// <summary>
        /// The character's fever point and fever buffs, as its field entry tells them: the free
        /// one, then the one it bought (the last is its active one).
        /// </summary>
        public void WriteFever(Writer writer, Character character)
        {
            int point;
            feverPointTree.TryGetValue(character.No, out point);
            writer.Write(point);
            ushort active = activeFever(character);
            writer.Write((byte)(active == freeFever ? 1 : 2));
            writer.Write(freeFever);
            if (active != freeFever)
            {
                writer.Write(active);
            }
        }

        /// <summary>
        /// A fever potion of the bag (an Item sheet row with FeverBuffPotion columns) drunk at its
        /// level adds its Gauge to the fever point (SN_ChangeFeverBuffPoint); a full point is refused.
        /// </summary>
        private string QA_UseFeverBuffPotion(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            uint code = Logic.NProtocol.NCode.Game.Item.QA_UseFeverBuffPotion;
            Character character = session.Character;
            Item potion = (null != character && character.InField) ? Items.Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == potion ? null : Sheet.Read("Item").Find(each => each["Index"] == potion.Index.ToString() && each.ContainsKey("FeverBuffPotion.Gauge") && 0 < each["FeverBuffPotion.Gauge"].Length);
            if (null == row || character.Level < int.Parse(row["FeverBuffPotion.Level"]))
            {
                return session.Refuse(code, World.ErrorUnknown, "no fever potion " + itemNo + " for level " + (null == character ? 0 : character.Level));
            }
            Fever fever;
            int point;
            feverPointTree.TryGetValue(character.No, out point);
            if (!feverTree.TryGetValue(activeFever(character), out fever) || point >= fever.MaxPoint)
            {
                return session.Refuse(code, World.ErrorUnknown, string.Format("fever point {0} full already", point));
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, potion, 1, transaction);
            transaction.Send(session);
            string gauge = feverPoint(session, int.Parse(row["FeverBuffPotion.Gauge"]));
            session.Send(Session.Ack(code));
            return string.Format("{0} drinks {1}: {2}, {3} left", character.Name, potion.Index, gauge, Items.Total(character, potion.Index));
        }

        /// <summary>
        /// A skill of its button: tick, where the user stands, its facing, the skill and its
        /// target. A learned skill whose result summons a totem is answered (SN_UseSkill) and its
        /// totem stands where the user stands, the user its master, for those in its world; another
        /// is refused.
        /// </summary>
        private string CN_UseAdvance(Session session, Reader reader)
        {
            ulong tick;
            int x;
            int y;
            bool right;
            ushort skillIndex;
            reader.Read(out tick);
            reader.Read(out x);
            reader.Read(out y);
            reader.Read(out right);
            reader.Read(out skillIndex);
            Character character = session.Character;
            KeyValuePair<ushort, int> summon;
            if (null == character || !character.InField || dead.Contains(character.No) || !totemSkillTree.TryGetValue(skillIndex, out summon) || !server.Part<Skill>().Learned(character, skillIndex))
            {
                return refuseSkill(session, skillIndex);
            }
            character.DirectionX = right;
            Writer use = Session.Ack(SkillCode.SN_UseSkill);
            use.Write(character.Handle);
            use.Write(skillIndex);
            Totem totem = new Totem();
            totem.Handle = server.World.NewHandle();
            totem.Dummy = summon.Key;
            totem.Master = character.Handle;
            totem.Channel = session.Channel;
            totem.World = character.World;
            totem.Terrain = character.Terrain;
            totem.X = x;
            totem.Right = right;
            totem.LeaveTime = DateTime.Now.AddMilliseconds(summon.Value);
            totems.Add(totem);
            int time;
            if (stateTimeTree.TryGetValue(skillIndex, out time))
            {
                runningTree[character.No] = new KeyValuePair<ushort, DateTime>(skillIndex, DateTime.Now.AddMilliseconds(time));
            }
            foreach (Session other in here(session.Channel, character.World))
            {
                other.Send(use);
                enter(other, totem);
            }
            return string.Format("{0} uses skill {1} at {2}: totem {3} ({4}) stands for {5} ms", character.Name, skillIndex, x, totem.Dummy, totem.Handle, summon.Value);
        }

        /// <summary>
        /// The character skips the state of the skill it runs: the state ends now; a skill that it
        /// does not run (another, or one whose state has ended) is refused.
        /// </summary>
        private string CN_SkipActivator(Session session, Reader reader)
        {
            ulong tick;
            ushort skillIndex;
            reader.Read(out tick);
            reader.Read(out skillIndex);
            Character character = session.Character;
            KeyValuePair<ushort, DateTime> running;
            if (null == character || !runningTree.TryGetValue(character.No, out running) || running.Key != skillIndex || running.Value <= DateTime.Now)
            {
                return session.Refuse(SkillCode.SN_SkipActivator, World.ErrorUnknown, "no running skill " + skillIndex + " to skip");
            }
            runningTree.Remove(character.No);
            session.Send(Session.Ack(SkillCode.SN_SkipActivator));
            return string.Format("{0} skips the state of skill {1}, {2} ms early", character.Name, skillIndex, (int)(running.Value - DateTime.Now).TotalMilliseconds);
        }

        /// <summary>
        /// The character chooses, by the direction keys it holds, the side its running skill's
        /// state goes on with (no answer). A choice for a skill it does not run is dropped.
        /// </summary>
        private string CN_ChoiceActivator(Session session, Reader reader)
        {
            ulong tick;
            ushort skillIndex;
            bool left;
            bool right;
            reader.Read(out tick);
            reader.Read(out skillIndex);
            reader.Read(out left);
            reader.Read(out right);
            Character character = session.Character;
            KeyValuePair<ushort, DateTime> running;
            if (null == character || !runningTree.TryGetValue(character.No, out running) || running.Key != skillIndex || running.Value <= DateTime.Now)
            {
                return "no running skill " + skillIndex + " to choose for";
            }
            return string.Format("{0} chooses {1} for skill {2}", character.Name, left ? "left" : right ? "right" : "no side", skillIndex);
        }

        /// <summary>
        /// The skill's use refused, as SN_UseSkill's failure reads it.
        /// </summary>
        private string refuseSkill(Session session, ushort skillIndex)
        {
            Writer fail = new Writer(SkillCode.SN_UseSkill);
            fail.Write((byte)Logic.NProtocol.Code.Ack.EResult.ServerError);
            fail.Write(World.ErrorUnknown);
            fail.Write(skillIndex);
            session.Send(fail);
            return "refused, no skill " + skillIndex + " to use";
        }

        /// <summary>
        /// A totem as NWorld.SN_EnterShape (type 5, Dummy, its master, no warp agent),
        /// SN_EnterStatus (no buffs) and SN_EnterAction (standing where it is, then its health and
        /// mana) read it.
        /// </summary>
        private void enter(Session to, Totem totem)
        {
            Writer shape = new Writer(WorldCode.SN_EnterShape);
            shape.Write(totem.Handle);
            shape.Write((byte)5);
            shape.Write(totem.Dummy);
            shape.Write(totem.Master);
            shape.Write(0u);
            to.Send(shape);
            Writer status = new Writer(WorldCode.SN_EnterStatus);
            status.Write((ushort)0);
            to.Send(status);
            Writer action = new Writer(WorldCode.SN_EnterAction);
            action.Write(totem.Terrain);
            action.Write((byte)1);            // Stand, on land, no extra
            action.Write((byte)1);
            action.Write((byte)1);
            action.Write(0UL);
            action.Write(totem.X);
            action.Write(totem.Right);
            action.Write((ushort)0);          // motion, overwrite
            action.Write(false);
            action.Write(0L);                 // health, mana
            action.Write(0);
            to.Send(action);
        }

        /// <summary>
        /// The totems whose time is up leave their world.
        /// </summary>
        private string leave()
        {
            List<Totem> due = totems.FindAll(t => t.LeaveTime <= DateTime.Now);
            foreach (Totem totem in due)
            {
                totems.Remove(totem);
                Writer leave = new Writer(WorldCode.SN_Leave);
                leave.Write(totem.Handle);
                foreach (Session session in here(totem.Channel, totem.World))
                {
                    session.Send(leave);
                }
            }
            return 0 == due.Count ? null : string.Format("{0} totems leave", due.Count);
        }

        private static Items.Row findItem(string code)
        {
            foreach (Items.Row row in Items.RowTree.Values)
            {
                if (row.Code == code)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The character's own drops within reach of where it stands go into its bag (onto a stack
        /// of the same item with room, else a free slot); a drop that the bag has no room for
        /// stays.
        /// </summary>
        private string pick(Session session)
        {
            Character character = session.Character;
            List<Thing> near = things.FindAll(t => 0 != t.ItemIndex && t.Owner == character.Handle && t.Channel == session.Channel && t.World == character.World && t.Terrain == character.Terrain && Math.Abs(t.X - character.PositionX) <= PickRange);
            List<string> notes = new List<string>();
            foreach (Thing stuff in near)
            {
                if (!Items.Fits(character, stuff.ItemIndex, 1))
                {
                    notes.Add(string.Format("{0} leaves {1} at {2}: bag full", character.Name, stuff.ItemIndex, stuff.X));
                    continue;
                }
                Items.Transaction transaction = new Items.Transaction(character);
                Item stack = character.Bag.Find(i => i.Index == stuff.ItemIndex && Item.EKind.Normal == i.Kind && i.Count < Items.RowTree[stuff.ItemIndex].StackCount);
                if (null != stack)
                {
                    stack.Count++;
                    transaction.Stack(stack, Items.Total(character, stuff.ItemIndex));
                }
                else
                {
                    Item item = Items.NewItem(server.World, stuff.ItemIndex, 1);
                    character.Bag.Add(item);
                    transaction.Create(item);
                    transaction.InsertIntoBag();
                }
                Writer picked = new Writer(WorldCode.SN_PickStuff);
                picked.Write(stuff.Handle);
                send(stuff, picked);
                transaction.Send(session);
                Writer leave = new Writer(WorldCode.SN_Leave);
                leave.Write(stuff.Handle);
                send(stuff, leave);
                things.Remove(stuff);
                notes.Add(string.Format("{0} picks up {1} ({2}) at {3}, {4} in the bag", character.Name, stuff.ItemIndex, stuff.Handle, stuff.X, Items.Total(character, stuff.ItemIndex)));
            }
            return 0 == notes.Count ? null : string.Join("; ", notes);
        }
    }
}
