// Stands in for the game server's item upgrades (the upgrade requests of
// Logic.NProtocol.NState.NRun.NItem): the star force upgrade of an equipment, for the money of its
// cost row, rolled by the chances of the client's own upgrade tables (Resources/Table/Item.csv's
// Equip.Upgrade columns, UpgradeDefault.csv, UpgradeCost.csv); the disassembly of bag equipment into
// the materials of its Disassemble.csv row, for that row's money; the step upgrade scroll's stars added
// to a bag equipment by the permill of its rate row for the equipment's stars.
// The toad hammer hands an equipment's stars (less one) and potential to another of its parts, and destroys it;
// the transmission hands a sealed one's stars, options and potential to another of its row, and destroys it.
// The direct upgrade scroll raises a worn or bag equipment below its level to that level, by its permill.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Upgrade : IPart
    {
        /// <summary>
        /// One level of an upgrade: its chances out of 10000 and the mini game's bonus.
        /// </summary>
        private class Step
        {
            public int Destroy;
            public int LevelDown;
            public int KeepLevel;
            public int NormalSuccess;
            public int LuckyBonus;
        }

        /// <summary>
        /// One level's cost: its money and the option scrolls' item rows.
        /// </summary>
        private class Cost
        {
            public long Money;
            public string Luckyday;
            public string Safety;
            public string Protect;
        }

        private Server server;
        private Random random = new Random();
        // By item row: its upgrade code, its cost code and its most stars.
        private Dictionary<ushort, string> upgradeTree = new Dictionary<ushort, string>();
        private Dictionary<ushort, string> costCodeTree = new Dictionary<ushort, string>();
        private Dictionary<ushort, int> maxLevelTree = new Dictionary<ushort, int>();
        // Item row by code, and the lucky day scrolls' rate.
        private Dictionary<string, ushort> indexTree = new Dictionary<string, ushort>();
        private Dictionary<string, int> luckyDayTree = new Dictionary<string, int>();
        // By upgrade (or cost) code and level.
        private Dictionary<string, Step> stepTree = new Dictionary<string, Step>();
        private Dictionary<string, Cost> costTree = new Dictionary<string, Cost>();
        // By item row its disassemble row, by disassemble code its row.
        private Dictionary<ushort, string> disassembleCodeTree = new Dictionary<ushort, string>();
        private Dictionary<string, Dictionary<string, string>> disassembleTree = new Dictionary<string, Dictionary<string, string>>();
        // By step upgrade scroll row its row.
        private Dictionary<ushort, Dictionary<string, string>> stepUpgradeTree = new Dictionary<ushort, Dictionary<string, string>>();
        // By direct upgrade scroll row its level and permill.
        private Dictionary<ushort, int[]> directUpgradeTree = new Dictionary<ushort, int[]>();

        public void Register(Server server)
        {
            this.server = server;
            load();
            server.Game(Code.CQ_UpgradeItem, CQ_UpgradeItem);
            server.Game(Code.QA_Disassemble, QA_Disassemble);
            server.Game(Code.QA_UseStepUpgrade, QA_UseStepUpgrade);
            server.Game(Code.QA_UseDirectUpgrade, QA_UseDirectUpgrade);
            server.Game(Code.QA_ToadHammer, QA_ToadHammer);
            server.Game(Code.QA_Transmission, QA_Transmission);
        }

        private static int number(Dictionary<string, string> row, string column)
        {
            string value;
            return (row.TryGetValue(column, out value) && 0 < value.Length) ? int.Parse(value) : 0;
        }

        private void load()
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                ushort index = (ushort)number(row, "Index");
                indexTree[row["Code"]] = index;
                luckyDayTree[row["Code"]] = number(row, "LuckyDay.Rate");
                string code;
                if (row.TryGetValue("Disassemble.Code", out code) && 0 < code.Length)
                {
                    disassembleCodeTree[index] = code;
                }
                if (0 < number(row, "StepUpgrade.AddLevel"))
                {
                    stepUpgradeTree[index] = row;
                }
                if (0 < number(row, "DirectUpgrade.DirectUpgradeLevel"))
                {
                    directUpgradeTree[index] = new int[] { number(row, "DirectUpgrade.DirectUpgradeLevel"), number(row, "DirectUpgrade.Permill") };
                }
                if (row.TryGetValue("Equip.Upgrade.Code", out code) && 0 < code.Length)
                {
                    upgradeTree[index] = code;
                    costCodeTree[index] = row["Equip.Upgrade.Cost"];
                    maxLevelTree[index] = number(row, "Equip.Upgrade.MaxLevel");
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("UpgradeDefault"))
            {
                Step step = new Step();
                step.Destroy = number(row, "Probability.Destroy");
                step.LevelDown = number(row, "Probability.LevelDown");
                step.KeepLevel = number(row, "Probability.KeepLevel");
                step.NormalSuccess = number(row, "Probability.NormalSuccess");
                step.LuckyBonus = number(row, "Minigame.LuckyBonus");
                stepTree[row["Code"] + "/" + number(row, "Level")] = step;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("UpgradeCost"))
            {
                Cost cost = new Cost();
                cost.Money = number(row, "Money");
                cost.Luckyday = row["LuckydayItem"];
                cost.Safety = row["SafetyItem"];
                cost.Protect = row["ProtectItem"];
                costTree[row["Code"] + "/" + number(row, "Level")] = cost;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Disassemble"))
            {
                disassembleTree[row["Code"]] = row;
            }
        }

        /// <summary>
        /// Disassembles the listed bag equipment for their rows' money: each result of a row comes
        /// out by its rate (of 10000) in a count between its least and most, and the goldleaf the
        /// same way; they go into the bag (it must have room), and the client is told what came
        /// out by item row, then the goldleaf.
        /// </summary>
        private string QA_Disassemble(Session session, Reader reader)
        {
            int count;
            reader.Read(out count);
            Character character = session.Character;
            List<Item> items = new List<Item>();
            long money = 0;
            for (int i = 0; i < count; i++)
            {
                ulong itemNo;
                reader.Read(out itemNo);
                Item item = Items.Search(character.Bag, itemNo);
                if (null == item || item.Sealed || items.Contains(item) || false == disassembleCodeTree.ContainsKey(item.Index))
                {
                    return session.Refuse(Code.QA_Disassemble, World.ErrorUnknown, "no equipment " + itemNo + " to disassemble");
                }
                items.Add(item);
                money += number(disassembleTree[disassembleCodeTree[item.Index]], "Cost");
            }
            if (0 == items.Count || character.Money < money)
            {
                return session.Refuse(Code.QA_Disassemble, World.ErrorUnknown, string.Format("{0} items cost {1}, money {2}", items.Count, money, character.Money));
            }
            SortedDictionary<ushort, int> resultTree = new SortedDictionary<ushort, int>();
            long goldleaf = 0;
            foreach (Item item in items)
            {
                Dictionary<string, string> row = disassembleTree[disassembleCodeTree[item.Index]];
                for (int i = 0; row.ContainsKey("Result[" + i + "].Code") && 0 < row["Result[" + i + "].Code"].Length; i++)
                {
                    string prefix = "Result[" + i + "].";
                    if (random.Next(10000) < number(row, prefix + "Rate"))
                    {
                        ushort index = indexTree[row[prefix + "Code"]];
                        resultTree[index] = (resultTree.ContainsKey(index) ? resultTree[index] : 0) + random.Next(number(row, prefix + "Min"), number(row, prefix + "Max") + 1);
                    }
                }
                if (random.Next(10000) < number(row, "GoldleafRate"))
                {
                    goldleaf += random.Next(number(row, "GoldleafMin"), number(row, "GoldleafMax") + 1);
                }
            }
            Items.Transaction transaction = new Items.Transaction(character);
            foreach (Item item in items)
            {
                Items.Take(character, item, 1, transaction);
            }
            foreach (KeyValuePair<ushort, int> result in resultTree)
            {
                if (false == Items.Fits(character, result.Key, result.Value))
                {
                    character.Bag.AddRange(items);
                    return session.Refuse(Code.QA_Disassemble, World.ErrorUnknown, "no room in the bag for " + result.Key);
                }
            }
            foreach (KeyValuePair<ushort, int> result in resultTree)
            {
                Items.Put(server.World, character, result.Key, result.Value, transaction);
            }
            character.Money -= money;
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_Disassemble);
            writer.Write(resultTree.Count);
            List<string> results = new List<string>();
            foreach (KeyValuePair<ushort, int> result in resultTree)
            {
                writer.Write((short)result.Key);
                writer.Write(result.Value);
                results.Add(result.Key + " x" + result.Value);
            }
            writer.Write(goldleaf);
            session.Send(writer);
            return string.Format("{0} disassembles {1} items for {2}: {3}, goldleaf {4}, money {5}", character.Name, items.Count, money, string.Join(", ", results), goldleaf, character.Money);
        }

        /// <summary>
        /// Upgrades a bag or suit equipment by one star for the next level's money (and a scroll of
        /// each option asked for): the roll by the next level's chances raises it, keeps it, takes
        /// a star off or seals it. Won stars of the mini game and the lucky day scroll move chance
        /// from keeping to success; the safety scroll keeps instead of a star off, the protect
        /// scroll instead of the seal.
        /// </summary>
        private string CQ_UpgradeItem(Session session, Reader reader)
        {
            ulong itemNo;
            bool bonus, luckyday, safety, protect;
            reader.Read(out itemNo);
            reader.Read(out bonus);
            reader.Read(out luckyday);
            reader.Read(out safety);
            reader.Read(out protect);

            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo) ?? Items.Search(character.Suit, itemNo);
            if (null == item || item.Sealed || false == upgradeTree.ContainsKey(item.Index))
            {
                return session.Refuse(Code.SA_UpgradeItem, World.ErrorUnknown, "no equipment " + itemNo + " to upgrade");
            }
            int next = item.Upgrade + 1;
            Step step;
            Cost cost;
            if (next > maxLevelTree[item.Index] || false == stepTree.TryGetValue(upgradeTree[item.Index] + "/" + next, out step)
                || false == costTree.TryGetValue(costCodeTree[item.Index] + "/" + next, out cost))
            {
                return session.Refuse(Code.SA_UpgradeItem, World.ErrorUnknown, string.Format("{0} has its most stars, {1}", item.Index, item.Upgrade));
            }
            if (character.Money < cost.Money)
            {
                return session.Refuse(Code.SA_UpgradeItem, World.ErrorUnknown, string.Format("{0} costs {1}, money {2}", item.Index, cost.Money, character.Money));
            }
            List<Item> scrolls = new List<Item>();
            foreach (KeyValuePair<bool, string> option in new KeyValuePair<bool, string>[] {
                new KeyValuePair<bool, string>(luckyday, cost.Luckyday), new KeyValuePair<bool, string>(safety, cost.Safety), new KeyValuePair<bool, string>(protect, cost.Protect) })
            {
                if (false == option.Key)
                {
                    continue;
                }
                Item scroll = character.Bag.Find(each => each.Index == indexTree[option.Value]);
                if (null == scroll)
                {
                    return session.Refuse(Code.SA_UpgradeItem, World.ErrorUnknown, "no " + option.Value + " in the bag");
                }
                scrolls.Add(scroll);
            }

            int success = step.NormalSuccess, keep = step.KeepLevel, down = step.LevelDown, destroy = step.Destroy;
            int lucky = (bonus ? step.LuckyBonus : 0) + (luckyday ? luckyDayTree[cost.Luckyday] : 0);
            if (safety)
            {
                keep += down;
                down = 0;
            }
            if (protect)
            {
                keep += destroy;
                destroy = 0;
            }
            lucky = Math.Min(lucky, keep);
            success += lucky;
            keep -= lucky;

            int roll = random.Next(10000);
            string result;
            if (roll < success)
            {
                item.Upgrade = next;
                result = "rises to " + item.Upgrade + " stars";
            }
            else if (roll < success + keep || 0 == item.Upgrade && roll < success + keep + down)
            {
                result = "keeps " + item.Upgrade + " stars";
            }
            else if (roll < success + keep + down)
            {
                item.Upgrade -= 1;
                result = "falls to " + item.Upgrade + " stars";
            }
            else
            {
                item.Sealed = true;
                result = "is sealed at " + item.Upgrade + " stars";
            }

            Items.Transaction transaction = new Items.Transaction(character);
            foreach (Item scroll in scrolls)
            {
                Items.Take(character, scroll, 1, transaction);
            }
            character.Money -= cost.Money;
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.SA_UpgradeItem);
            writer.Write(item.No);
            writer.Write(item.Sealed);
            writer.Write(item.Upgrade);
            writer.Write(0);                  // bind
            session.Send(writer);
            return string.Format("{0} upgrades {1} for {2} (roll {3} of {4} to rise): it {5}, money {6}", character.Name, item.Index, cost.Money, roll, success, result, character.Money);
        }

        /// <summary>
        /// Uses a bag step upgrade scroll on a bag equipment below its most stars: the scroll is
        /// spent, and by the permill of the scroll's rate row for the equipment's stars it gains
        /// the scroll's stars (up to its most). The client gets the equipment anew and its stars.
        /// </summary>
        private string QA_UseStepUpgrade(Session session, Reader reader)
        {
            ulong useNo, targetNo;
            reader.Read(out useNo);
            reader.Read(out targetNo);
            Character character = session.Character;
            Item scroll = Items.Search(character.Bag, useNo);
            Item item = Items.Search(character.Bag, targetNo);
            if (null == scroll || false == stepUpgradeTree.ContainsKey(scroll.Index))
            {
                return session.Refuse(Code.QA_UseStepUpgrade, World.ErrorUnknown, "no step upgrade scroll " + useNo);
            }
            if (null == item || item.Sealed || false == upgradeTree.ContainsKey(item.Index) || item.Upgrade >= maxLevelTree[item.Index])
            {
                return session.Refuse(Code.QA_UseStepUpgrade, World.ErrorUnknown, "no bag equipment " + targetNo + " below its most stars");
            }
            Dictionary<string, string> row = stepUpgradeTree[scroll.Index];
            int permill = 0;
            for (int i = 0; row.ContainsKey("StepUpgrade.Rate[" + i + "].RatioPermill") && 0 < row["StepUpgrade.Rate[" + i + "].RatioPermill"].Length; i++)
            {
                string prefix = "StepUpgrade.Rate[" + i + "].";
                if (number(row, prefix + "MinLevel") <= item.Upgrade && item.Upgrade <= number(row, prefix + "MaxLevel"))
                {
                    permill = number(row, prefix + "RatioPermill");
                }
            }
            int before = item.Upgrade;
            if (random.Next(1000) < permill)
            {
                item.Upgrade = Math.Min(item.Upgrade + number(row, "StepUpgrade.AddLevel"), maxLevelTree[item.Index]);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, scroll, 1, transaction);
            transaction.RemoveFromBag(item);
            transaction.Destroy();
            transaction.Create(item);
            transaction.InsertIntoBag();
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseStepUpgrade);
            writer.Write(item.Upgrade);
            session.Send(writer);
            return string.Format("{0} uses step upgrade {1} on {2}: stars {3} to {4}", character.Name, scroll.Index, item.Index, before, item.Upgrade);
        }

        /// <summary>
        /// Uses a bag direct upgrade scroll on a worn or bag equipment below the scroll's level
        /// whose most stars reach it: the scroll is spent, and by its permill the equipment takes
        /// the scroll's level in stars. The client gets the equipment anew, then its stars.
        /// </summary>
        private string QA_UseDirectUpgrade(Session session, Reader reader)
        {
            ulong useNo, targetNo;
            reader.Read(out useNo);
            reader.Read(out targetNo);
            Character character = session.Character;
            Item scroll = Items.Search(character.Bag, useNo);
            Item item = Items.Search(character.Bag, targetNo) ?? Items.Search(character.Suit, targetNo);
            int[] direct;
            if (null == scroll || false == directUpgradeTree.TryGetValue(scroll.Index, out direct))
            {
                return session.Refuse(Code.QA_UseDirectUpgrade, World.ErrorUnknown, "no direct upgrade scroll " + useNo);
            }
            if (null == item || item.Sealed || false == upgradeTree.ContainsKey(item.Index) || item.Upgrade >= direct[0] || maxLevelTree[item.Index] < direct[0])
            {
                return session.Refuse(Code.QA_UseDirectUpgrade, World.ErrorUnknown, "no equipment " + targetNo + " below " + direct[0] + " stars that can hold them");
            }
            int before = item.Upgrade;
            if (random.Next(1000) < direct[1])
            {
                item.Upgrade = direct[0];
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, scroll, 1, transaction);
            if (character.Bag.Contains(item))
            {
                transaction.RemoveFromBag(item);
                transaction.Destroy();
                transaction.Create(item);
                transaction.InsertIntoBag(item);
            }
            else
            {
                transaction.RemoveFromSuit(item);
                transaction.Destroy();
                transaction.Create(item);
                transaction.InsertIntoSuit(item.Offset, item);
            }
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseDirectUpgrade);
            writer.Write(item.Upgrade);
            session.Send(writer);
            return string.Format("{0} uses direct upgrade {1} on {2}: stars {3} to {4}", character.Name, scroll.Index, item.Index, before, item.Upgrade);
        }

        /// <summary>
        /// The toad hammer: a bag or worn equipment with stars hands its stars less one and its
        /// potential (grade at most 2, its options) to another of the same parts, of its level or
        /// up to 20 above and whose most stars hold them, and is destroyed (after the answer, which
        /// carries the target's number, potential grade, options and stars).
        /// </summary>
        private string QA_ToadHammer(Session session, Reader reader)
        {
            ulong srcNo;
            ulong dstNo;
            reader.Read(out srcNo);
            reader.Read(out dstNo);
            Character character = session.Character;
            Item src = null == character ? null : Items.Search(character.Bag, srcNo) ?? Items.Search(character.Suit, srcNo);
            Item dst = null == character ? null : Items.Search(character.Bag, dstNo) ?? Items.Search(character.Suit, dstNo);
            if (null == src || null == dst || src == dst || src.Sealed || dst.Sealed || !Items.RowTree[src.Index].Equip || !Items.RowTree[dst.Index].Equip)
            {
                return session.Refuse(Code.QA_ToadHammer, World.ErrorUnknown, string.Format("no equipment {0} and {1} to hammer", srcNo, dstNo));
            }
            Items.Row from = Items.RowTree[src.Index];
            Items.Row to = Items.RowTree[dst.Index];
            int most;
            maxLevelTree.TryGetValue(dst.Index, out most);
            if (from.Parts != to.Parts || to.Level < from.Level || to.Level > from.Level + 20 || src.Upgrade < 1 || most < src.Upgrade - 1)
            {
                return session.Refuse(Code.QA_ToadHammer, World.ErrorUnknown, string.Format("{0} ({1} stars) cannot hammer {2}", src.Index, src.Upgrade, dst.Index));
            }
            dst.Upgrade = src.Upgrade - 1;
            dst.Valued = true;
            dst.PotentialGrade = Math.Min(src.PotentialGrade, 2);
            dst.PotentialOptions = new SortedDictionary<short, int>(src.PotentialOptions);
            Writer writer = Session.Ack(Code.QA_ToadHammer);
            writer.Write(dst.No);
            writer.Write(dst.PotentialGrade);
            writer.Write(dst.PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in dst.PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            writer.Write(dst.Upgrade);
            session.Send(writer);
            Items.Transaction transaction = new Items.Transaction(character);
            if (character.Bag.Remove(src))
            {
                transaction.RemoveFromBag(src);
            }
            else
            {
                character.Suit.Remove(src);
                transaction.RemoveFromSuit(src);
            }
            transaction.Destroy();
            transaction.Send(session);
            return string.Format("{0} hammers {1} ({2} stars) into {3}: {4} stars, potential grade {5}", character.Name, src.Index, src.Upgrade, dst.Index, dst.Upgrade, dst.PotentialGrade);
        }

        /// <summary>
        /// The transmission: a sealed equipment hands its stars, options, potential, binding and
        /// unbinds to an unsealed one of its row, and is destroyed (after the answer, which carries
        /// them as the target has them now).
        /// </summary>
        private string QA_Transmission(Session session, Reader reader)
        {
            ulong destroyedNo;
            ulong targetNo;
            reader.Read(out destroyedNo);
            reader.Read(out targetNo);
            Character character = session.Character;
            Item destroyed = null == character ? null : Items.Search(character.Bag, destroyedNo) ?? Items.Search(character.Suit, destroyedNo);
            Item target = null == character ? null : Items.Search(character.Bag, targetNo) ?? Items.Search(character.Suit, targetNo);
            if (null == destroyed || null == target || destroyed == target || !destroyed.Sealed || target.Sealed || destroyed.Index != target.Index)
            {
                return session.Refuse(Code.QA_Transmission, World.ErrorUnknown, string.Format("no sealed {0} to hand to {1}", destroyedNo, targetNo));
            }
            target.Upgrade = destroyed.Upgrade;
            target.Bind = destroyed.Bind;
            target.KarmaScissors = destroyed.KarmaScissors;
            target.Options = new SortedDictionary<short, int>(destroyed.Options);
            target.Valued = destroyed.Valued;
            target.PotentialGrade = destroyed.PotentialGrade;
            target.PotentialOptions = new SortedDictionary<short, int>(destroyed.PotentialOptions);
            Writer writer = Session.Ack(Code.QA_Transmission);
            writer.Write(target.No);
            writer.Write(target.Bind);
            writer.Write(target.KarmaScissors);
            writer.Write(target.Options.Count);
            foreach (KeyValuePair<short, int> option in target.Options)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            writer.Write(target.Valued);
            writer.Write(target.PotentialGrade);
            writer.Write(target.PotentialOptions.Count);
            foreach (KeyValuePair<short, int> option in target.PotentialOptions)
            {
                writer.Write(option.Key);
                writer.Write(option.Value);
            }
            writer.Write(target.Upgrade);
            session.Send(writer);
            Items.Transaction transaction = new Items.Transaction(character);
            if (character.Bag.Remove(destroyed))
            {
                transaction.RemoveFromBag(destroyed);
            }
            else
            {
                character.Suit.Remove(destroyed);
                transaction.RemoveFromSuit(destroyed);
            }
            transaction.Destroy();
            transaction.Send(session);
            return string.Format("{0} hands sealed {1} ({2} stars) to {3}: {4} stars", character.Name, destroyed.Index, destroyed.Upgrade, target.Index, target.Upgrade);
        }
    }
}
