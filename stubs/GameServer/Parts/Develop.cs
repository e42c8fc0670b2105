// Stands in for the game server's developer commands (Logic.NProtocol.NState.NRun.NDevelop): a command
// line of the develop build's console (NDevelop.QA_Command) is run on the character (money, cash,
// level, items, sent as the item transaction and NResult.SN_Level; hot times; maintenance; its own session
// dropped, or kicked with NJoin.SN_Kick) and answered by lines of text
// (SA_Command); its help lists the commands (SN_DevCommand, SN_Cheat); one it refuses gets its message.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Develop;
using ResultCode = Logic.NProtocol.NCode.Game.Result;
using JoinCode = Logic.NProtocol.NCode.Game.Join;

namespace GameServer.Parts
{
    public class Develop : IPart
    {
        /// <summary>
        /// The commands by their words, with the words of their arguments.
        /// </summary>
        private static readonly Dictionary<string, string[]> usage = new Dictionary<string, string[]>
        {
            { "Inventory Money", new[] { "<amount>" } },
            { "Inventory Level", new[] { "<level>" } },
            { "Inventory Item", new[] { "<index>", "<count>" } },
            { "Inventory Cash", new[] { "<amount>" } },
            { "Event HotTime", new[] { "<type>", "<percent>" } },
            { "Event Shutdown", new[] { "<minutes>", "<exit>" } },
            { "Session Drop", new string[0] },
            { "Session Kick", new[] { "<reason>" } },
        };

        private Server server;
        private HashSet<int> levels = new HashSet<int>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Level"))
            {
                levels.Add(int.Parse(row["Index"]));
            }
            server.Game(Code.QA_Command, QA_Command);
        }

        private string QA_Command(Session session, Reader reader)
        {
            string data;
            reader.Read(out data);
            Character character = session.Character;
            if (null == character)
            {
                return "no character in the field";
            }
            string[] words = data.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string answer = run(session, words);
            Writer writer = new Writer(Code.QA_Command);
            writer.Write((byte)1);
            writer.Write(answer);
            session.Send(writer);
            return string.Format("{0} commands \"{1}\": {2}", character.Name, data, answer);
        }

        private string run(Session session, string[] words)
        {
            if (2 <= words.Length && "Help" == words[0])
            {
                return help(session, words);
            }
            string name = 2 <= words.Length ? words[0] + " " + words[1] : string.Join(" ", words);
            string[] arguments;
            if (false == usage.TryGetValue(name, out arguments))
            {
                return "Unknown command : " + name;
            }
            long[] values = new long[arguments.Length];
            for (int i = 0; i < values.Length; ++i)
            {
                if (words.Length != 2 + arguments.Length || false == long.TryParse(words[2 + i], out values[i]))
                {
                    return "Usage : " + name + " " + string.Join(" ", arguments);
                }
            }
            Character character = session.Character;
            Items.Transaction transaction = new Items.Transaction(character);
            switch (name)
            {
                case "Inventory Money":
                    if (character.Money + values[0] < 0)
                    {
                        return "Not enough money : " + character.Money;
                    }
                    character.Money += values[0];
                    transaction.SetMoney(character.Money);
                    transaction.Send(session);
                    return "Money : " + character.Money;
                case "Inventory Cash":
                    if (session.Account.Cash + values[0] < 0)
                    {
                        return "Not enough cash : " + session.Account.Cash;
                    }
                    session.Account.Cash += values[0];
                    transaction.SetCash(session.Account.Cash);
                    transaction.Send(session);
                    return "Cash : " + session.Account.Cash;
                case "Inventory Level":
                    if (false == levels.Contains((int)values[0]))
                    {
                        return "No level " + values[0];
                    }
                    character.Level = (ushort)values[0];
                    character.Experience = 0;
                    Writer level = new Writer(ResultCode.SN_Level);
                    level.Write(character.Level);
                    level.Write(0);
                    level.Write(character.Experience);
                    session.Send(level);
                    server.Part<User>().UpdateBlessing(session);
                    return "Level : " + character.Level;
                case "Event HotTime":
                    if (values[1] <= 0)
                    {
                        return "No percent " + values[1];
                    }
                    int told = server.Part<HotTime>().Start((int)values[0], (int)values[1]);
                    return string.Format("HotTime : {0} +{1}% for an hour, told {2}", values[0], values[1], told);
                case "Event Shutdown":
                    int warned = server.Part<Maintenance>().Reserve(session.Channel, (int)values[0], 0 != values[1]);
                    return string.Format("Shutdown : channel {0} in {1} min, exit {2}, told {3}", session.Channel.ChannelIndex, values[0], 0 != values[1], warned);
                case "Session Drop":
                    session.Close();
                    return "Dropped";
                case "Session Kick":
                    Writer kick = new Writer(JoinCode.SN_Kick);
                    kick.Write((uint)values[0]);
                    session.Send(kick);
                    session.Close();
                    return "Kicked : " + values[0];
                default:
                    ushort index = (ushort)values[0];
                    int count = (int)values[1];
                    if (false == Items.RowTree.ContainsKey(index) || count <= 0)
                    {
                        return "No item " + values[0] + " x" + values[1];
                    }
                    if (false == Items.Fits(character, index, count))
                    {
                        return "Bag full";
                    }
                    Items.Put(server.World, character, index, count, transaction);
                    transaction.Send(session);
                    return string.Format("Item : {0} x{1}", index, Items.Total(character, index));
            }
        }

        /// <summary>
        /// "Help DevCommand" and the words chosen so far: the words of the commands (the help's
        /// own among them) that may come next, for the menu of that step (SN_DevCommand); "Help Cheat": the commands that take one number
        /// (SN_Cheat).
        /// </summary>
        private string help(Session session, string[] words)
        {
            List<string> list = new List<string>();
            Writer writer;
            if ("Cheat" == words[1])
            {
                writer = new Writer(Code.SN_Cheat);
                foreach (KeyValuePair<string, string[]> pair in usage)
                {
                    if (1 == pair.Value.Length)
                    {
                        list.Add(pair.Key);
                    }
                }
            }
            else if ("DevCommand" == words[1])
            {
                int step = words.Length - 2;
                writer = new Writer(Code.SN_DevCommand);
                writer.Write(step);
                string path = string.Join(" ", words, 2, step);
                foreach (string name in new List<string>(usage.Keys) { "Help DevCommand", "Help Cheat" })
                {
                    string[] all = name.Split(' ');
                    if (step < all.Length && string.Join(" ", all, 0, step) == path && false == list.Contains(all[step]))
                    {
                        list.Add(all[step]);
                    }
                }
            }
            else
            {
                return "Unknown command : Help " + words[1];
            }
            foreach (string text in list)
            {
                writer.Write(text);
            }
            session.Send(writer);
            return "Help " + words[1] + " : " + string.Join(", ", list);
        }
    }
}
