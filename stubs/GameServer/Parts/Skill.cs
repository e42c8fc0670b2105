// Stands in for the game server's skill part (Logic.NProtocol.NState.NRun.NSkill): a character
// learns the skills of its job's skill set (the shipped Job and SkillSet sheets) that its level
// allows (CQ_Buy, answered by SA_Buy), and puts learned skills onto its quick slots
// (CQ_SetQuickSlot, answered by SA_SetQuickSlot) or takes them off (CN_ClearQuickSlot, no answer).
// What it learned stays with the character for the server's run.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Skill;

namespace GameServer.Parts
{
    public class Skill : IPart
    {
        // Each job's skills to learn, by job index: the skill index and the level it needs.
        private readonly Dictionary<ushort, Dictionary<ushort, int>> buyTree = new Dictionary<ushort, Dictionary<ushort, int>>();
        // What each character learned and its quick slots, by character number.
        private readonly Dictionary<long, HashSet<ushort>> learnedTree = new Dictionary<long, HashSet<ushort>>();
        private readonly Dictionary<long, Dictionary<byte, ushort>> slotTree = new Dictionary<long, Dictionary<byte, ushort>>();

        public void Register(Server server)
        {
            Dictionary<string, ushort> skills = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Skill"))
            {
                skills[row["Code"]] = ushort.Parse(row["Index"]);
            }
            Dictionary<string, Dictionary<ushort, int>> sets = new Dictionary<string, Dictionary<ushort, int>>();
            foreach (Dictionary<string, string> row in Sheet.Read("SkillSet"))
            {
                Dictionary<ushort, int> set = new Dictionary<ushort, int>();
                for (int i = 0; row.ContainsKey("Skill[" + i + "].Flyweight") && 0 < row["Skill[" + i + "].Flyweight"].Length; i++)
                {
                    string level;
                    set[skills[row["Skill[" + i + "].Flyweight"]]] = row.TryGetValue("Skill[" + i + "].PCLevel", out level) && 0 < level.Length ? int.Parse(level) : 1;
                }
                sets[row["Code"]] = set;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Job"))
            {
                Dictionary<ushort, int> set;
                if (sets.TryGetValue(row["BuySkillSet"], out set))
                {
                    buyTree[ushort.Parse(row["Index"])] = set;
                }
            }
            server.Game(Code.CQ_Buy, CQ_Buy);
            server.Game(Code.CQ_SetQuickSlot, CQ_SetQuickSlot);
            server.Game(Code.CN_ClearQuickSlot, CN_ClearQuickSlot);
        }

        private HashSet<ushort> learned(Character character)
        {
            HashSet<ushort> set;
            if (!learnedTree.TryGetValue(character.No, out set))
            {
                learnedTree[character.No] = set = new HashSet<ushort>();
            }
            return set;
        }

        /// <summary>
        /// The skills the character learned, and its skill quick slots (none yet: null).
        /// </summary>
        public HashSet<ushort> Skills(Character character)
        {
            return learned(character);
        }

        public Dictionary<byte, ushort> QuickSlots(Character character)
        {
            Dictionary<byte, ushort> slots;
            slotTree.TryGetValue(character.No, out slots);
            return slots;
        }

        /// <summary>
        /// Whether the character has learned the skill.
        /// </summary>
        public bool Learned(Character character, ushort skillIndex)
        {
            return learned(character).Contains(skillIndex);
        }

        /// <summary>
        /// A skill of the job's set that the character's level reaches and that it has not
        /// learned yet is learned; another is refused.
        /// </summary>
        private string CQ_Buy(Session session, Reader reader)
        {
            ushort skillIndex;
            reader.Read(out skillIndex);
            Character character = session.Character;
            Dictionary<ushort, int> set;
            int level;
            if (null == character || !buyTree.TryGetValue(character.Job, out set) || !set.TryGetValue(skillIndex, out level))
            {
                return session.Refuse(Code.SA_Buy, World.ErrorUnknown, "no skill " + skillIndex + " to learn");
            }
            if (character.Level < level || learned(character).Contains(skillIndex))
            {
                return session.Refuse(Code.SA_Buy, World.ErrorUnknown, string.Format("{0} cannot learn skill {1} (level {2} of {3}, or learned)", character.Name, skillIndex, character.Level, level));
            }
            learned(character).Add(skillIndex);
            Writer writer = Session.Ack(Code.SA_Buy);
            writer.Write(skillIndex);
            session.Send(writer);
            return string.Format("{0} learns skill {1}", character.Name, skillIndex);
        }

        /// <summary>
        /// A learned skill goes onto the quick slot; a skill not learned is refused.
        /// </summary>
        private string CQ_SetQuickSlot(Session session, Reader reader)
        {
            byte slot;
            ushort skillIndex;
            reader.Read(out slot);
            reader.Read(out skillIndex);
            Character character = session.Character;
            if (null == character || !learned(character).Contains(skillIndex))
            {
                return session.Refuse(Code.SA_SetQuickSlot, World.ErrorUnknown, "skill " + skillIndex + " not learned");
            }
            Dictionary<byte, ushort> slots;
            if (!slotTree.TryGetValue(character.No, out slots))
            {
                slotTree[character.No] = slots = new Dictionary<byte, ushort>();
            }
            slots[slot] = skillIndex;
            Writer writer = Session.Ack(Code.SA_SetQuickSlot);
            writer.Write(slot);
            writer.Write(skillIndex);
            session.Send(writer);
            return string.Format("{0} puts skill {1} on quick slot {2}", character.Name, skillIndex, slot);
        }
    
        /// <summary>
        /// The skill on the quick slot comes off it (the client has cleared its own already, so
        /// nothing is answered); a slot that holds no skill is left as it is.
        /// </summary>
        private string CN_ClearQuickSlot(Session session, Reader reader)
        {
            byte slot;
            reader.Read(out slot);
            Character character = session.Character;
            Dictionary<byte, ushort> slots;
            ushort skillIndex;
            if (null == character || !slotTree.TryGetValue(character.No, out slots) || !slots.TryGetValue(slot, out skillIndex))
            {
                return string.Format("no skill on quick slot {0} to take off", slot);
            }
            slots.Remove(slot);
            return string.Format("{0} takes skill {1} off quick slot {2}, {3} left on slots", character.Name, skillIndex, slot, slots.Count);
        }
    }
}
