// Stands in for the game server's item potentials (the potential requests of
// Logic.NProtocol.NState.NRun.NItem): a new equipment of a row with a potential code gets a grade
// rolled by the Potential sheet's rates and that grade's options; the appraisal shows them for the
// grade's PotentialCost money, and a potential scroll raises an appraised equipment to the scroll's
// grade by its rate, with new options that want appraising again; a potential stamp adds options of the
// equipment's potential code that it lacks, valued as its grade's; a cube named by the grade's cost
// rolls an appraised equipment's grade and options anew for the grade's reset money; a Choosable
// cube's roll is kept beside the item's own potential until the player chooses one of the two.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Potential : IPart
    {
        private static Random random = new Random();
        // By potential code and grade index its row; by cost code and grade index the appraisal's money.
        private static Dictionary<string, SortedDictionary<int, Dictionary<string, string>>> potentialTree = new Dictionary<string, SortedDictionary<int, Dictionary<string, string>>>();
        private static Dictionary<string, int> costTree = new Dictionary<string, int>();
        // By item row: its potential code and cost code; a scroll's grade index and rate.
        private static Dictionary<ushort, string> codeTree = new Dictionary<ushort, string>();
        private static Dictionary<ushort, string> costCodeTree = new Dictionary<ushort, string>();
        private static Dictionary<ushort, int> scrollGradeTree = new Dictionary<ushort, int>();
        private static Dictionary<ushort, int> scrollRateTree = new Dictionary<ushort, int>();
        private static Dictionary<ushort, int> stampTree = new Dictionary<ushort, int>();
        // By cost code and grade index: the re-roll's money and its cube's item row and count.
        private static Dictionary<string, int[]> resetTree = new Dictionary<string, int[]>();
        // By cost code and grade index: every cube its cost names, item row to count.
        private static Dictionary<string, Dictionary<int, int>> cubeTree = new Dictionary<string, Dictionary<int, int>>();
        // The cube item rows whose Cube row is Choosable.
        private static HashSet<ushort> choosableTree = new HashSet<ushort>();
        // By equipment: a Choosable cube's roll (grade, options) waiting for the player's choice.
        private static Dictionary<Item, KeyValuePair<int, SortedDictionary<short, int>>> choiceTree = new Dictionary<Item, KeyValuePair<int, SortedDictionary<short, int>>>();
        private static Dictionary<string, int> gradeTree = new Dictionary<string, int>();
        private static Dictionary<string, short> optionTree = new Dictionary<string, short>();

        public void Register(Server server)
        {
            load();
            server.Game(Code.QA_ValuationItem, QA_ValuationItem);
            server.Game(Code.QA_PotentialScroll, QA_PotentialScroll);
            server.Game(Code.QA_PotentialStamp, QA_PotentialStamp);
            server.Game(Code.QA_ValuationRetry, QA_ValuationRetry);
            server.Game(Code.QA_ChooseRevaluation, QA_ChooseRevaluation);
        }

        private static int number(Dictionary<string, string> row, string column)
        {
            string value;
            return (row.TryGetValue(column, out value) && 0 < value.Length) ? int.Parse(value) : 0;
        }

        private static void load()
        {
            foreach (Dictionary<string, string> row in Sheet.Read("PotentialGrade"))
            {
                gradeTree[row["Code"]] = number(row, "Index");
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Option"))
            {
                optionTree[row["Code"]] = (short)number(row, "Index");
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Potential"))
            {
                if (false == potentialTree.ContainsKey(row["Code"]))
                {
                    potentialTree[row["Code"]] = new SortedDictionary<int, Dictionary<string, string>>();
                }
                potentialTree[row["Code"]][gradeTree[row["Info.Grade"]]] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("PotentialCost"))
            {
                costTree[row["Code"] + "/" + gradeTree[row["Info.Grade"]]] = number(row, "Info.Cost");
            }
            Dictionary<string, ushort> indexTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                indexTree[row["Code"]] = (ushort)number(row, "Index");
            }
            foreach (Dictionary<string, string> row in Sheet.Read("PotentialCost"))
            {
                string cube;
                if (row.TryGetValue("Info.Cube[0].Code", out cube) && 0 < cube.Length)
                {
                    resetTree[row["Code"] + "/" + gradeTree[row["Info.Grade"]]] = new int[] { number(row, "Info.ResetCost"), indexTree[cube], number(row, "Info.Cube[0].Count") };
                }
                Dictionary<int, int> cubes = new Dictionary<int, int>();
                for (int i = 0; row.TryGetValue("Info.Cube[" + i + "].Code", out cube) && 0 < cube.Length; i++)
                {
                    cubes[indexTree[cube]] = number(row, "Info.Cube[" + i + "].Count");
                }
                cubeTree[row["Code"] + "/" + gradeTree[row["Info.Grade"]]] = cubes;
            }
            HashSet<string> choosableCubes = new HashSet<string>();
            foreach (Dictionary<string, string> row in Sheet.Read("Cube"))
            {
                if ("True" == row["Choosable"])
                {
                    choosableCubes.Add(row["Code"]);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                ushort index = (ushort)number(row, "Index");
                string code;
                if (row.TryGetValue("Equip.Potential.Code", out code) && 0 < code.Length)
                {
                    codeTree[index] = code;
                    costCodeTree[index] = row["Equip.Potential.Cost"];
                }
                if (0 < number(row, "PotentialStamp.AddCount"))
                {
                    stampTree[index] = number(row, "PotentialStamp.AddCount");
                }
                if (row.TryGetValue("Cube.Code", out code) && choosableCubes.Contains(code))
                {
                    choosableTree.Add(index);
                }
                if (row.TryGetValue("PotentialScroll.Grade", out code) && 0 < code.Length)
                {
                    scrollGradeTree[index] = gradeTree[code];
                    scrollRateTree[index] = number(row, "PotentialScroll.Rate");
                }
            }
        }

        /// <summary>
        /// Gives a new equipment of a row with a potential code its unappraised grade, rolled by
        /// the rates of the code's grades, and that grade's options (Items.NewItem).
        /// </summary>
        public static void Give(Item item)
        {
            string code;
            if (false == codeTree.TryGetValue(item.Index, out code))
            {
                return;
            }
            int total = 0;
            foreach (Dictionary<string, string> row in potentialTree[code].Values)
            {
                total += number(row, "Info.Rate");
            }
            int pick = random.Next(total);
            foreach (KeyValuePair<int, Dictionary<string, string>> grade in potentialTree[code])
            {
                pick -= number(grade.Value, "Info.Rate");
                if (pick < 0)
                {
                    roll(item, grade.Key);
                    return;
                }
            }
        }

        /// <summary>
        /// Sets the grade and its row's options, each valued between the row's least and most.
        /// </summary>
        private static void roll(Item item, int grade)
        {
            Dictionary<string, string> row = potentialTree[codeTree[item.Index]][grade];
            item.PotentialGrade = grade;
            item.PotentialOptions.Clear();
            for (int i = 0; row.ContainsKey("Info.Options[" + i + "].Flyweight") && 0 < row["Info.Options[" + i + "].Flyweight"].Length; i++)
            {
                item.PotentialOptions[optionTree[row["Info.Options[" + i + "].Flyweight"]]] = random.Next(number(row, "Info.ValueMin"), number(row, "Info.ValueMax") + 1);
            }
        }

        /// <summary>
        /// Appraises a bag or suit equipment's potential for its grade's cost: it is valued and
        /// the money taken.
        /// </summary>
        private string QA_ValuationItem(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            int cost;
            if (null == item || item.Sealed || item.Valued || false == codeTree.ContainsKey(item.Index)
                || false == costTree.TryGetValue(costCodeTree[item.Index] + "/" + item.PotentialGrade, out cost))
            {
                return session.Refuse(Code.QA_ValuationItem, World.ErrorUnknown, "no unappraised equipment " + itemNo);
            }
            if (character.Money < cost)
            {
                return session.Refuse(Code.QA_ValuationItem, World.ErrorUnknown, string.Format("{0} costs {1}, money {2}", item.Index, cost, character.Money));
            }
            item.Valued = true;
            character.Money -= cost;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_ValuationItem);
            writer.Write(item.No);
            session.Send(writer);
            return string.Format("{0} appraises {1} for {2}: grade {3}, options {4}, money {5}", character.Name, item.Index, cost, item.PotentialGrade, options(item), character.Money);
        }

        private static string options(Item item)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<short, int> option in item.PotentialOptions)
            {
                list.Add(option.Key + "=" + option.Value);
            }
            return string.Join(" ", list);
        }

        /// <summary>
        /// Uses a bag potential scroll on an appraised equipment below the scroll's grade: the
        /// scroll is spent, and by its rate the equipment takes the scroll's grade with new
        /// options, unappraised.
        /// </summary>
        private string QA_PotentialScroll(Session session, Reader reader)
        {
            ulong itemNo, scrollNo;
            reader.Read(out itemNo);
            reader.Read(out scrollNo);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            Item scroll = Items.Search(character.Bag, scrollNo);
            if (null == scroll || false == scrollGradeTree.ContainsKey(scroll.Index))
            {
                return session.Refuse(Code.QA_PotentialScroll, World.ErrorUnknown, "no potential scroll " + scrollNo);
            }
            int grade = scrollGradeTree[scroll.Index];
            if (null == item || item.Sealed || false == item.Valued || false == codeTree.ContainsKey(item.Index)
                || item.PotentialGrade >= grade || false == potentialTree[codeTree[item.Index]].ContainsKey(grade))
            {
                return session.Refuse(Code.QA_PotentialScroll, World.ErrorUnknown, "no appraised equipment " + itemNo + " below grade " + grade);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, scroll, 1, transaction);
            transaction.Send(session);
            bool success = random.Next(10000) < scrollRateTree[scroll.Index];
            if (success)
            {
                roll(item, grade);
                item.Valued = false;
            }
            Writer writer = Session.Ack(Code.QA_PotentialScroll);
            writer.Write(item.No);
            writer.Write(success);
            writer.Write(item.PotentialGrade);
            writer.Write(item.PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in item.PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            session.Send(writer);
            return string.Format("{0} uses scroll {1} on {2}: {3}, grade {4}, options {5}", character.Name, scroll.Index, item.Index, success ? "it rises" : "it fails", item.PotentialGrade, options(item));
        }

        /// <summary>
        /// Uses a bag potential stamp on an appraised equipment of at most two options: the stamp
        /// is spent and the equipment gets the stamp's count of its potential code's options that
        /// it lacks, each valued between its grade's least and most.
        /// </summary>
        private string QA_PotentialStamp(Session session, Reader reader)
        {
            ulong itemNo, stampNo;
            reader.Read(out itemNo);
            reader.Read(out stampNo);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            Item stamp = Items.Search(character.Bag, stampNo);
            if (null == stamp || false == stampTree.ContainsKey(stamp.Index))
            {
                return session.Refuse(Code.QA_PotentialStamp, World.ErrorUnknown, "no potential stamp " + stampNo);
            }
            if (null == item || item.Sealed || false == item.Valued || false == codeTree.ContainsKey(item.Index) || 2 < item.PotentialOptions.Count)
            {
                return session.Refuse(Code.QA_PotentialStamp, World.ErrorUnknown, "no appraised equipment " + itemNo + " of at most two options");
            }
            Dictionary<string, string> gradeRow = potentialTree[codeTree[item.Index]][item.PotentialGrade];
            int count = stampTree[stamp.Index];
            foreach (Dictionary<string, string> row in potentialTree[codeTree[item.Index]].Values)
            {
                for (int i = 0; 0 < count && row.ContainsKey("Info.Options[" + i + "].Flyweight") && 0 < row["Info.Options[" + i + "].Flyweight"].Length; i++)
                {
                    short option = optionTree[row["Info.Options[" + i + "].Flyweight"]];
                    if (false == item.PotentialOptions.ContainsKey(option))
                    {
                        item.PotentialOptions[option] = random.Next(number(gradeRow, "Info.ValueMin"), number(gradeRow, "Info.ValueMax") + 1);
                        count--;
                    }
                }
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, stamp, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_PotentialStamp);
            writer.Write(item.No);
            writer.Write(item.PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in item.PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            session.Send(writer);
            return string.Format("{0} stamps {1} with {2}: options {3}", character.Name, item.Index, stamp.Index, options(item));
        }

        /// <summary>
        /// Rolls an appraised equipment's potential anew with a cube its grade's cost names, for
        /// the grade's reset money: its grade by the rates of its potential code's grades, and
        /// that grade's options; the cube's count is spent. A Choosable cube's roll is only kept
        /// beside the item's own potential and sent as such, for the player to choose
        /// (QA_ChooseRevaluation); another's replaces it.
        /// </summary>
        private string QA_ValuationRetry(Session session, Reader reader)
        {
            ulong itemNo, cubeNo;
            reader.Read(out itemNo);
            reader.Read(out cubeNo);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            Item cube = Items.Search(character.Bag, cubeNo);
            int[] reset;
            if (null == item || item.Sealed || false == item.Valued || false == codeTree.ContainsKey(item.Index)
                || false == resetTree.TryGetValue(costCodeTree[item.Index] + "/" + item.PotentialGrade, out reset))
            {
                return session.Refuse(Code.QA_ValuationRetry, World.ErrorUnknown, "no appraised equipment " + itemNo + " to roll anew");
            }
            Dictionary<int, int> cubes = cubeTree[costCodeTree[item.Index] + "/" + item.PotentialGrade];
            int count;
            if (null == cube || false == cubes.TryGetValue(cube.Index, out count) || Items.Total(character, cube.Index) < count || character.Money < reset[0])
            {
                return session.Refuse(Code.QA_ValuationRetry, World.ErrorUnknown, string.Format("the roll takes a cube of {0} and {1} money, money {2}", string.Join(" or ", cubes.Keys), reset[0], character.Money));
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, cube, count, transaction);
            character.Money -= reset[0];
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            bool choosable = choosableTree.Contains(cube.Index);
            int grade = item.PotentialGrade;
            SortedDictionary<short, int> options = new SortedDictionary<short, int>(item.PotentialOptions);
            Give(item);
            item.Valued = true;
            Writer writer = Session.Ack(Code.QA_ValuationRetry);
            writer.Write(item.No);
            writer.Write(item.PotentialGrade);
            writer.Write(item.PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in item.PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            writer.Write(choosable);
            session.Send(writer);
            string line = string.Format("{0} rolls {1} anew with {2} for {3}: grade {4}, options {5}, money {6}", character.Name, item.Index, cube.Index, reset[0], item.PotentialGrade, Potential.options(item), character.Money);
            choiceTree.Remove(item);
            if (choosable)
            {
                choiceTree[item] = new KeyValuePair<int, SortedDictionary<short, int>>(item.PotentialGrade, item.PotentialOptions);
                item.PotentialGrade = grade;
                item.PotentialOptions = options;
                line += ", to choose";
            }
            return line;
        }

        /// <summary>
        /// The player's choice after a Choosable cube's roll: the new potential replaces the
        /// item's own, or the item keeps its own; either way the roll is dropped, and the client
        /// is told the potential the item has now.
        /// </summary>
        /// <summary>
        /// As Bag.Deserialize reads its end at the join: a roll of the character's equipment still
        /// to choose (its item number, the roll's options and grade), for the choice to open
        /// again; 0 for none.
        /// </summary>
        public void WriteChoice(Writer writer, Character character)
        {
            foreach (KeyValuePair<Item, KeyValuePair<int, SortedDictionary<short, int>>> choice in choiceTree)
            {
                if (character.Bag.Contains(choice.Key) || character.Suit.Contains(choice.Key))
                {
                    writer.Write(choice.Key.No);
                    writer.Write((short)choice.Value.Value.Count);
                    foreach (KeyValuePair<short, int> option in choice.Value.Value)
                    {
                        writer.Write(option.Key);
                        writer.Write(option.Value);
                    }
                    writer.Write((short)choice.Value.Key);
                    return;
                }
            }
            writer.Write(0UL);
        }

        private string QA_ChooseRevaluation(Session session, Reader reader)
        {
            ulong itemNo;
            bool choose, cubeBackup;
            reader.Read(out itemNo);
            reader.Read(out choose);
            reader.Read(out cubeBackup);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            KeyValuePair<int, SortedDictionary<short, int>> roll;
            if (null == item || false == choiceTree.TryGetValue(item, out roll))
            {
                return session.Refuse(Code.QA_ChooseRevaluation, World.ErrorUnknown, "no roll of " + itemNo + " to choose");
            }
            choiceTree.Remove(item);
            if (choose)
            {
                item.PotentialGrade = roll.Key;
                item.PotentialOptions = roll.Value;
            }
            Writer writer = Session.Ack(Code.QA_ChooseRevaluation);
            writer.Write(item.No);
            writer.Write(item.PotentialGrade);
            writer.Write(item.PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in item.PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            session.Send(writer);
            return string.Format("{0} keeps the {1} potential of {2}: grade {3}, options {4}", character.Name, choose ? "new" : "old", item.Index, item.PotentialGrade, options(item));
        }
    }
}
