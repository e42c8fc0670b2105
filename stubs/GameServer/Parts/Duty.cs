// Stands in for the game server's duty part (Logic.NProtocol.NState.NRun.NDuty): today's duties of
// the DutyTask sheet, inserted with their counts as a character joins the field (SN_Insert,
// SN_Update), counted again from the character after each request (its level, the money or the
// items of its bag that the duty's goal names), and the reward of a finished duty (QA_Reward: the
// duty and its Reward row, its money into the bag, then the duty leaves, SN_Remove), once a day (a
// day being the time the stand-in runs).
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Duty;

namespace GameServer.Parts
{
    public class Duty : IPart
    {
        private class Task
        {
            public short Index;
            public string Code;
            public string Sort;
            public ushort GoalItem;
            public int Goal;
            public short RewardIndex;
            public long RewardMoney;
        }

        private List<Task> tasks = new List<Task>();
        /// <summary>
        /// The counts last sent to each character, by character number and duty; a duty rewarded
        /// today is no longer among them.
        /// </summary>
        private Dictionary<long, Dictionary<short, int>> countTree = new Dictionary<long, Dictionary<short, int>>();
        private Dictionary<long, HashSet<short>> rewardedTree = new Dictionary<long, HashSet<short>>();

        public void Register(Server server)
        {
            Dictionary<string, ushort> items = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                items[row["Code"]] = ushort.Parse(row["Index"]);
            }
            Dictionary<string, Dictionary<string, string>> rewards = new Dictionary<string, Dictionary<string, string>>();
            foreach (Dictionary<string, string> row in Sheet.Read("Reward"))
            {
                rewards[row["Code"]] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("DutyTask"))
            {
                Task task = new Task { Index = short.Parse(row["Index"]), Code = row["Code"], Sort = row["Passive.Sort"], Goal = int.Parse(row["Passive.Count"]) };
                if ("Item" == task.Sort)
                {
                    task.GoalItem = items[row["Passive.Code"]];
                }
                Dictionary<string, string> reward = rewards[row["Reward"]];
                task.RewardIndex = short.Parse(reward["Index"]);
                task.RewardMoney = long.Parse(reward["Reward.Money"]);
                tasks.Add(task);
            }
            server.OnJoinField(insert);
            server.OnAfter((session, code) => null == session.Character ? null : update(session));
            server.Game(Code.QA_Reward, QA_Reward);
        }

        private int count(Character character, Task task)
        {
            switch (task.Sort)
            {
                case "Level": return character.Level;
                case "Money": return (int)System.Math.Min(character.Money, int.MaxValue);
                case "Item": return Items.Total(character, task.GoalItem);
            }
            return 0;
        }

        private HashSet<short> rewarded(Character character)
        {
            HashSet<short> done;
            if (!rewardedTree.TryGetValue(character.No, out done))
            {
                done = new HashSet<short>();
                rewardedTree[character.No] = done;
            }
            return done;
        }

        /// <summary>
        /// Each duty not yet rewarded today, as SN_Insert (duty, step 0) and SN_Update (its count)
        /// read it.
        /// </summary>
        private void insert(Session session)
        {
            Character character = session.Character;
            Dictionary<short, int> counts = new Dictionary<short, int>();
            countTree[character.No] = counts;
            foreach (Task task in tasks)
            {
                if (rewarded(character).Contains(task.Index))
                {
                    continue;
                }
                Writer writer = new Writer(Code.SN_Insert);
                writer.Write(task.Index);
                writer.Write(0);
                session.Send(writer);
                send(session, task, counts);
            }
        }

        private void send(Session session, Task task, Dictionary<short, int> counts)
        {
            counts[task.Index] = count(session.Character, task);
            Writer writer = new Writer(Code.SN_Update);
            writer.Write(task.Index);
            writer.Write(0);
            writer.Write(counts[task.Index]);
            session.Send(writer);
        }

        /// <summary>
        /// The duties whose count the request changed get their new count (SN_Update).
        /// </summary>
        private string update(Session session)
        {
            Dictionary<short, int> counts;
            if (!countTree.TryGetValue(session.Character.No, out counts))
            {
                return null;
            }
            List<string> changed = new List<string>();
            foreach (Task task in tasks)
            {
                int last;
                if (counts.TryGetValue(task.Index, out last) && last != count(session.Character, task))
                {
                    send(session, task, counts);
                    changed.Add(string.Format("{0} {1}/{2}", task.Code, counts[task.Index], task.Goal));
                }
            }
            return 0 == changed.Count ? null : string.Format("Duty: {0} counts {1}", session.Character.Name, string.Join(", ", changed));
        }

        /// <summary>
        /// The reward of a finished duty not yet rewarded: the answer (duty, reward row), its money
        /// into the bag, and the duty leaves (SN_Remove). An unfinished or rewarded one is refused.
        /// </summary>
        private string QA_Reward(Session session, Reader reader)
        {
            ushort dutyIndex;
            reader.Read(out dutyIndex);
            Character character = session.Character;
            Dictionary<short, int> counts;
            Task task = tasks.Find(t => t.Index == (short)dutyIndex);
            if (null == character || null == task || !countTree.TryGetValue(character.No, out counts))
            {
                return session.Refuse(Code.QA_Reward, World.ErrorUnknown, "no duty " + dutyIndex);
            }
            if (!counts.ContainsKey(task.Index))
            {
                return session.Refuse(Code.QA_Reward, World.ErrorUnknown, string.Format("{0} took {1} today already", character.Name, task.Code));
            }
            if (count(character, task) < task.Goal)
            {
                return session.Refuse(Code.QA_Reward, World.ErrorUnknown, string.Format("{0} has {1} at {2}/{3}", character.Name, task.Code, count(character, task), task.Goal));
            }
            Writer writer = Session.Ack(Code.QA_Reward);
            writer.Write(task.Index);
            writer.Write(task.RewardIndex);
            session.Send(writer);
            Items.Transaction transaction = new Items.Transaction(character);
            character.Money += task.RewardMoney;
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            counts.Remove(task.Index);
            rewarded(character).Add(task.Index);
            Writer remove = new Writer(Code.SN_Remove);
            remove.Write(task.Index);
            session.Send(remove);
            return string.Format("{0} takes the reward of {1}: {2} money, money {3}", character.Name, task.Code, task.RewardMoney, character.Money);
        }
    }
}
