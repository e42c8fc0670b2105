// Stands in for the game server's quests (Logic.NProtocol.NState.NRun.NQuest) and the NPCs that give
// them: the NPCs of the Arrange sheet are shown to a character in their world, a character takes a
// quest of the QuestTask sheet by talking to the NPC that gives it, hands a step whose goal the bag
// holds in with the talk of the next step (to its NPC, by itself, or from afar), the last ending the quest with
// its QuestReward money, and gives a running quest up. A step whose goal is a monster counts the
// character's kills of it (the combat part's kill, SN_Update), and the quest's navigation hunting
// that monster (CN_EnableAutoHunt, CN_DisableAutoHunt) is printed.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Quest;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Quest : IPart
    {
        /// <summary>
        /// An NPC placed in a world (an Arrange row): its handle, dummy, terrain, x and facing.
        /// </summary>
        private class Npc
        {
            public uint Handle;
            public string Dummy;
            public ushort DummyIndex;
            public ushort World;
            public ushort Terrain;
            public int X;
            public bool Direction;
        }

        /// <summary>
        /// A quest's task (a QuestTask row): how it is talked (Talk to its NPC, or Self), the level
        /// the quest needs, the item and count of its goal (none: 0), the money it pays.
        /// </summary>
        private class Task
        {
            public string Code;
            public byte SubIndex;
            public string Active;
            public string Dummy;
            public int MinLevel;
            public bool DisableGiveup;
            public ushort GoalItem;
            public ushort GoalMonster;
            public int GoalCount;
            public long RewardMoney;
        }

        private readonly List<Npc> npcs = new List<Npc>();
        // The tasks of each quest by quest index, in step order.
        private readonly Dictionary<ushort, List<Task>> quests = new Dictionary<ushort, List<Task>>();
        // The running quests of each character (by its number): quest index to task.
        private readonly Dictionary<long, Dictionary<ushort, byte>> running = new Dictionary<long, Dictionary<ushort, byte>>();
        // The kills each character has counted for its running quests: quest index to kills.
        private readonly Dictionary<long, Dictionary<ushort, int>> kills = new Dictionary<long, Dictionary<ushort, int>>();
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            Dictionary<string, ushort> worlds = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                worlds[row["Code"]] = ushort.Parse(row["Index"]);
            }
            Dictionary<string, ushort> dummies = new Dictionary<string, ushort>();
            Dictionary<string, ushort> monsters = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                if ("Monster" == row["Type"])
                {
                    monsters[row["Code"]] = ushort.Parse(row["Index"]);
                }
                if ("NPC" == row["Type"])
                {
                    dummies[row["Code"]] = ushort.Parse(row["Index"]);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Arrange"))
            {
                if (!dummies.ContainsKey(row["Dummy"]))
                {
                    continue;
                }
                npcs.Add(new Npc { Handle = server.World.NewHandle(), Dummy = row["Dummy"], DummyIndex = dummies[row["Dummy"]], World = worlds[row["World"]], Terrain = ushort.Parse(row["Terrain"]), X = int.Parse(row["X"]), Direction = bool.Parse(row["Direction"]) });
            }
            Dictionary<string, ushort> items = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                items[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("QuestTask"))
            {
                ushort index = ushort.Parse(row["Index"]);
                string disableGiveup;
                if (!quests.ContainsKey(index))
                {
                    quests[index] = new List<Task>();
                }
                Task task = new Task { Code = row["Code"], SubIndex = byte.Parse(row["SubIndex"]), Active = row["Active.Type"], Dummy = row["Active.DummyCode"], MinLevel = int.Parse(row["Condition.MinLevel"]), DisableGiveup = row.TryGetValue("DisableGiveup", out disableGiveup) && bool.Parse(disableGiveup) };
                if ("Item" == row["Passive[0].Sort"])
                {
                    task.GoalItem = items[row["Passive[0].Code"]];
                    task.GoalCount = int.Parse(row["Passive[0].Count"]);
                }
                if ("Monster" == row["Passive[0].Sort"])
                {
                    task.GoalMonster = monsters[row["Passive[0].Code"]];
                    task.GoalCount = int.Parse(row["Passive[0].Count"]);
                }
                quests[index].Add(task);
                quests[index].Sort((a, b) => a.SubIndex.CompareTo(b.SubIndex));
            }
            foreach (Dictionary<string, string> row in Sheet.Read("QuestReward"))
            {
                foreach (List<Task> steps in quests.Values)
                {
                    Task task = steps.Find(t => t.Code == row["QuestCode"] && t.SubIndex.ToString() == row["SubIndex"]);
                    if (null != task)
                    {
                        task.RewardMoney = long.Parse(row["Reward.Money"]);
                    }
                }
            }
            server.OnAfter((session, code) => WorldCode.CN_Sync == code ? show(session) : null);
            server.Game(Code.CQ_Talk, CQ_Talk);
            server.Game(Code.CQ_Self, CQ_Self);
            server.Game(Code.CQ_Remote, CQ_Remote);
            server.Game(Code.CQ_Giveup, CQ_Giveup);
            server.Game(Code.CN_EnableAutoHunt, CN_EnableAutoHunt);
            server.Game(Code.CN_DisableAutoHunt, CN_DisableAutoHunt);
        }

        /// <summary>
        /// The handles of the NPCs of a world.
        /// </summary>
        internal List<uint> Handles(ushort world)
        {
            return npcs.FindAll(n => n.World == world).ConvertAll(n => n.Handle);
        }

        /// <summary>
        /// The dummy index of the NPC of that handle in a world (0: none there).
        /// </summary>
        internal ushort DummyOf(uint handle, ushort world)
        {
            Npc npc = npcs.Find(n => n.Handle == handle && n.World == world);
            return null == npc ? (ushort)0 : npc.DummyIndex;
        }

        /// <summary>
        /// The NPCs of the character's world, as NWorld.SN_EnterShape (an NPC agent: its dummy
        /// index), SN_EnterStatus (nothing) and SN_EnterAction (standing on its terrain) read them,
        /// once the character has opened its world.
        /// </summary>
        private string show(Session session)
        {
            if (null == session.Character || !session.Character.InField)
            {
                return null;
            }
            List<string> shown = new List<string>();
            foreach (Npc npc in npcs.FindAll(n => n.World == session.Character.World))
            {
                Writer shape = new Writer(WorldCode.SN_EnterShape);
                shape.Write(npc.Handle);
                shape.Write((byte)3);
                shape.Write(npc.DummyIndex);
                session.Send(shape);
                session.Send(new Writer(WorldCode.SN_EnterStatus));
                Writer action = new Writer(WorldCode.SN_EnterAction);
                action.Write(npc.Terrain);
                action.Write((byte)1);            // Stand, on land, no extra
                action.Write((byte)1);
                action.Write((byte)1);
                action.Write(session.Character.PositionTick);
                action.Write(npc.X);
                action.Write(npc.Direction);
                action.Write((ushort)0);          // motion, overwrite
                action.Write(false);
                session.Send(action);
                shown.Add(string.Format("{0} at {1} on terrain {2}", npc.Dummy, npc.X, npc.Terrain));
            }
            return (0 == shown.Count) ? null : "NPCs shown: " + string.Join(", ", shown);
        }

        private Dictionary<ushort, byte> runningOf(Character character)
        {
            Dictionary<ushort, byte> tasks;
            if (!running.TryGetValue(character.No, out tasks))
            {
                tasks = new Dictionary<ushort, byte>();
                running[character.No] = tasks;
            }
            return tasks;
        }

        /// <summary>
        /// Talking to an NPC about a quest's task: the first task starts the quest (SA_Talk, then
        /// SN_Insert); a later task of that NPC hands the running one in (see handIn). An NPC not
        /// in the character's world, a task it does not take, a quest that runs already or one
        /// above the character's level is refused.
        /// </summary>
        private string CQ_Talk(Session session, Reader reader)
        {
            uint handle;
            ushort questIndex;
            byte subIndex;
            reader.Read(out handle);
            reader.Read(out questIndex);
            reader.Read(out subIndex);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.SA_Talk, World.ErrorUnknown, "no character in the field");
            }
            Npc npc = npcs.Find(n => n.Handle == handle && n.World == character.World);
            List<Task> steps;
            int step = -1;
            if (null != npc && quests.TryGetValue(questIndex, out steps))
            {
                step = steps.FindIndex(t => t.SubIndex == subIndex && "Talk" == t.Active && t.Dummy == npc.Dummy);
            }
            if (step < 0)
            {
                return session.Refuse(Code.SA_Talk, World.ErrorUnknown, string.Format("no task {0}/{1} at NPC {2}", questIndex, subIndex, handle));
            }
            if (0 < step)
            {
                return handIn(session, Code.SA_Talk, questIndex, step, npc.Dummy);
            }
            Task quest = quests[questIndex][0];
            Dictionary<ushort, byte> tasks = runningOf(character);
            if (tasks.ContainsKey(questIndex))
            {
                return session.Refuse(Code.SA_Talk, World.ErrorUnknown, string.Format("{0} runs {1} already", character.Name, quest.Code));
            }
            if (character.Level < quest.MinLevel)
            {
                return session.Refuse(Code.SA_Talk, World.ErrorUnknown, string.Format("{0} is below level {1} for {2}", character.Name, quest.MinLevel, quest.Code));
            }
            tasks[questIndex] = subIndex;
            session.Send(Session.Ack(Code.SA_Talk));
            return string.Format("{0} takes {1} from {2}, goal {3}, {4} running", character.Name, quest.Code, npc.Dummy, insert(session, character, questIndex, quest), tasks.Count);
        }

        /// <summary>
        /// A self handled task of a quest hands the running one in by itself (see handIn); a task
        /// that is not self handled is refused.
        /// </summary>
        private string CQ_Self(Session session, Reader reader)
        {
            ushort questIndex;
            byte subIndex;
            reader.Read(out questIndex);
            reader.Read(out subIndex);
            List<Task> steps;
            int step = -1;
            if (null != session.Character && session.Character.InField && quests.TryGetValue(questIndex, out steps))
            {
                step = steps.FindIndex(t => t.SubIndex == subIndex && "Self" == t.Active);
            }
            if (step < 1)
            {
                return session.Refuse(Code.SA_Self, World.ErrorUnknown, string.Format("no self task {0}/{1}", questIndex, subIndex));
            }
            return handIn(session, Code.SA_Self, questIndex, step, "itself");
        }

        /// <summary>
        /// A remote handled task of a quest hands the running one in from afar (see handIn); a task
        /// that is not remote handled is refused.
        /// </summary>
        private string CQ_Remote(Session session, Reader reader)
        {
            ushort questIndex;
            byte subIndex;
            reader.Read(out questIndex);
            reader.Read(out subIndex);
            List<Task> steps;
            int step = -1;
            if (null != session.Character && session.Character.InField && quests.TryGetValue(questIndex, out steps))
            {
                step = steps.FindIndex(t => t.SubIndex == subIndex && "Remote" == t.Active);
            }
            if (step < 1)
            {
                return session.Refuse(Code.SA_Remote, World.ErrorUnknown, string.Format("no remote task {0}/{1}", questIndex, subIndex));
            }
            return handIn(session, Code.SA_Remote, questIndex, step, "afar");
        }

        /// <summary>
        /// The talk of a quest's task hands in the task before it, which runs and whose goal the bag
        /// holds: the answer, SN_Remove; then the task after it runs (SN_Insert), or, this being the
        /// last, the quest ends (SN_InsertHistory, SN_Reward of this task and its reward money).
        /// </summary>
        private string handIn(Session session, uint ackCode, ushort questIndex, int step, string to)
        {
            Character character = session.Character;
            List<Task> steps = quests[questIndex];
            Task before = steps[step - 1];
            Task task = steps[step];
            Dictionary<ushort, byte> tasks = runningOf(character);
            byte runningSub;
            if (!tasks.TryGetValue(questIndex, out runningSub) || runningSub != before.SubIndex)
            {
                return session.Refuse(ackCode, World.ErrorUnknown, string.Format("{0} does not run {1} at step {2}", character.Name, task.Code, before.SubIndex));
            }
            if (0 < before.GoalMonster && killsOf(character, questIndex) < before.GoalCount)
            {
                return session.Refuse(ackCode, World.ErrorUnknown, string.Format("{0} has slain {1} of {2} monsters {3}", character.Name, killsOf(character, questIndex), before.GoalCount, before.GoalMonster));
            }
            if (0 < before.GoalItem && Items.Total(character, before.GoalItem) < before.GoalCount)
            {
                return session.Refuse(ackCode, World.ErrorUnknown, string.Format("{0} holds {1} of {2} items {3}", character.Name, Items.Total(character, before.GoalItem), before.GoalCount, before.GoalItem));
            }
            session.Send(Session.Ack(ackCode));
            Writer remove = new Writer(Code.SN_Remove);
            remove.Write(questIndex);
            session.Send(remove);
            if (step + 1 < steps.Count)
            {
                tasks[questIndex] = task.SubIndex;
                return string.Format("{0} hands step {1} of {2} in to {3}, goal {4}", character.Name, before.SubIndex, task.Code, to, insert(session, character, questIndex, task));
            }
            tasks.Remove(questIndex);
            killTree(character).Remove(questIndex);
            Writer history = new Writer(Code.SN_InsertHistory);
            history.Write(questIndex);
            history.Write(DateTime.Now);
            session.Send(history);
            Writer reward = new Writer(Code.SN_Reward);
            reward.Write(questIndex);
            reward.Write(task.SubIndex);
            session.Send(reward);
            Items.Transaction transaction = new Items.Transaction(character);
            character.Money += task.RewardMoney;
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            return string.Format("{0} ends {1} handed in to {2}, paid {3}, money {4}", character.Name, task.Code, to, task.RewardMoney, character.Money);
        }

        /// <summary>
        /// SN_Insert of the task: the quest, the task and four goal counts (the first: the goal's
        /// items that the bag holds, or none of the goal's monsters slain yet). Returns the goal's
        /// count and size.
        /// </summary>
        private string insert(Session session, Character character, ushort questIndex, Task task)
        {
            killTree(character).Remove(questIndex);
            int held = 0 < task.GoalItem ? Math.Min(Items.Total(character, task.GoalItem), task.GoalCount) : 0;
            Writer insert = new Writer(Code.SN_Insert);
            insert.Write(questIndex);
            insert.Write(task.SubIndex);
            insert.Write(held);
            for (int i = 1; i < 4; i++)
            {
                insert.Write(0);
            }
            session.Send(insert);
            return held + "/" + task.GoalCount;
        }

        /// <summary>
        /// Gives a running quest up: SA_Giveup with the quest, then SN_Remove. A quest that does not
        /// run, or one that may not be given up, is refused.
        /// </summary>
        private string CQ_Giveup(Session session, Reader reader)
        {
            ushort questIndex;
            reader.Read(out questIndex);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.SA_Giveup, World.ErrorUnknown, "no character in the field");
            }
            Dictionary<ushort, byte> tasks = runningOf(character);
            List<Task> steps;
            if (!tasks.ContainsKey(questIndex) || !quests.TryGetValue(questIndex, out steps))
            {
                return session.Refuse(Code.SA_Giveup, World.ErrorUnknown, string.Format("{0} runs no quest {1}", character.Name, questIndex));
            }
            Task quest = steps[0];
            if (quest.DisableGiveup)
            {
                return session.Refuse(Code.SA_Giveup, World.ErrorUnknown, string.Format("{0} may not be given up", quest.Code));
            }
            tasks.Remove(questIndex);
            killTree(character).Remove(questIndex);
            Writer giveup = Session.Ack(Code.SA_Giveup);
            giveup.Write(questIndex);
            session.Send(giveup);
            Writer remove = new Writer(Code.SN_Remove);
            remove.Write(questIndex);
            session.Send(remove);
            return string.Format("{0} gives {1} up, {2} running", character.Name, quest.Code, tasks.Count);
        }
    
        private Dictionary<ushort, int> killTree(Character character)
        {
            Dictionary<ushort, int> tree;
            if (!kills.TryGetValue(character.No, out tree))
            {
                tree = new Dictionary<ushort, int>();
                kills[character.No] = tree;
            }
            return tree;
        }

        private int killsOf(Character character, ushort questIndex)
        {
            int count;
            return killTree(character).TryGetValue(questIndex, out count) ? count : 0;
        }

        /// <summary>
        /// The combat part's kill: each running step of the killer whose goal is the slain
        /// monster's dummy, and not met yet, counts it and tells the client its goal's count
        /// (SN_Update: the quest, the goal's index and the count). Returns what was counted.
        /// </summary>
        internal string Kill(Character killer, ushort dummy)
        {
            Session session = server.Sessions(EKind.Game).Find(s => s.Character == killer);
            List<string> counted = new List<string>();
            foreach (KeyValuePair<ushort, byte> pair in runningOf(killer))
            {
                Task task = quests[pair.Key].Find(t => t.SubIndex == pair.Value);
                int count = killsOf(killer, pair.Key);
                if (dummy != task.GoalMonster || task.GoalCount <= count || null == session)
                {
                    continue;
                }
                killTree(killer)[pair.Key] = ++count;
                Writer update = new Writer(Code.SN_Update);
                update.Write(pair.Key);
                update.Write((byte)0);
                update.Write(count);
                session.Send(update);
                counted.Add(string.Format("{0} {1}/{2}", task.Code, count, task.GoalCount));
            }
            return 0 == counted.Count ? "" : ", counted for " + string.Join(", ", counted);
        }

        /// <summary>
        /// The quest's navigation hunts the monster of a running step's goal (the quest, the step
        /// and the monster's dummy), sent again while it hunts; the stand-in moves no character
        /// itself. A step that does not run, or whose goal is not that monster, is not hunted.
        /// </summary>
        private string CN_EnableAutoHunt(Session session, Reader reader)
        {
            ushort questIndex;
            byte subIndex;
            ushort dummy;
            reader.Read(out questIndex);
            reader.Read(out subIndex);
            reader.Read(out dummy);
            Character character = session.Character;
            byte runningSub;
            if (null == character || !character.InField || !runningOf(character).TryGetValue(questIndex, out runningSub) || runningSub != subIndex)
            {
                return string.Format("no running step {0}/{1} to hunt for", questIndex, subIndex);
            }
            Task task = quests[questIndex].Find(t => t.SubIndex == subIndex);
            if (dummy != task.GoalMonster)
            {
                return string.Format("{0} step {1} hunts no monster {2}", task.Code, subIndex, dummy);
            }
            return string.Format("{0} auto hunts monster {1} for {2} step {3}, {4}/{5}", character.Name, dummy, task.Code, subIndex, killsOf(character, questIndex), task.GoalCount);
        }

        /// <summary>
        /// The quest's navigation stops hunting (its goal met, its target changed, or stopped).
        /// </summary>
        private string CN_DisableAutoHunt(Session session, Reader reader)
        {
            return null == session.Character ? "no character" : string.Format("{0} stops auto hunting", session.Character.Name);
        }
    }
}
