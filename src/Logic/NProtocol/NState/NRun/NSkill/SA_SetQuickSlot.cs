/*
 * Handles the answer to placing a skill in the quick bar. On success it reads the bar slot index
 * and skill index, resolves the skill entry, and puts it in the user's quick slot tree at that
 * slot in place of anything held there. It then raises the quick-slot change event.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SA_SetQuickSlot : IPacket
    {
        public SA_SetQuickSlot() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SA_SetQuickSlot;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false) { return; }

                bool OK;

                byte oldBarSlotIndex;
                OK = reader.Read(out oldBarSlotIndex);

                ushort skillIndex;
                OK = reader.Read(out skillIndex);
                Swift.Infra.Trace.Assert(T == OK);

                var flyweight = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
                Swift.Infra.Trace.Assert(null != flyweight);

				// Removing first clears any skill already at this slot, so the Add that follows
				// can store the new entry under the same key.
				Logic.Static.Entity.User.QuickSlot.SkillTree.Remove(oldBarSlotIndex);
				Logic.Static.Entity.User.QuickSlot.SkillTree.Add(oldBarSlotIndex, flyweight);

                Logic.NEvent.Static.GameSkill.OnChangeQuickSlot(oldBarSlotIndex, flyweight);
            }
        }
    }
}
