/*
 * Keeps the skill menu's per-slot entries in a dictionary keyed by slot index, along with its
 * control and a focused entry. It stores the control itself rather than relying on a base class;
 * Insert creates or refreshes entries, and GetSlotIndex searches them by flyweight.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    using ClientLogic.Table.NFlyweight.NBattle.NSkill;
    using UnityEngine;

    public class SkillMenu : IObjectControl
    {
        NGameObject.NControl.SkillMenu _control;
        private Dictionary<uint, SkillInfo> _dicSkill = new Dictionary<uint, SkillInfo>();

        public NGameObject.NControl.SkillMenu Control
        {
            get { return this._control; }
        }

        public Dictionary<uint, SkillInfo> DicSkill
        {
            get { return this._dicSkill; }
        }

        public SkillInfo Focus { get; set; }

        /// <summary>
        /// This is a hard cast, so passing any other control type throws InvalidCastException
        /// instead of storing null.
        /// </summary>
        public void SetControl(NGameObject.NControl.IControl control)
        {
            this._control = (NGameObject.NControl.SkillMenu)control;
        }

        public NGameObject.NControl.IControl GetControl()
        {
            return this._control;
        }

        /// <summary>
        /// Reuses an existing entry for the slot, so inserting the same index a second time
        /// overwrites its buy flag and flyweight instead of throwing.
        /// </summary>
        public void Insert(uint slotIndex, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logicFlyweight, bool isBuy)
        {
            if (this._dicSkill.ContainsKey(slotIndex) == false)
                this._dicSkill.Add(slotIndex, new SkillInfo());

            this._dicSkill[slotIndex].slotIndex = slotIndex;
            this._dicSkill[slotIndex].IsBuy = isBuy;
            this._dicSkill[slotIndex].LogicFlyweight = logicFlyweight;
        }

        public class SkillInfo
        {
            public uint slotIndex = 0;
            public bool IsBuy = false;

            public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight LogicFlyweight;
        }

        /// <summary>
        /// Returns the entry's position in dictionary enumeration order, not its key: with entries
        /// at keys 5 then 9, a match on key 9 yields 1. When nothing matches, it returns false with
        /// slotIndex equal to the entry count.
        /// </summary>
        public bool GetSlotIndex(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logicFlyweight, out uint slotIndex)
        {
            uint n = 0;
            foreach (var Data in _dicSkill)
            {
                if (Data.Value.LogicFlyweight != logicFlyweight)
                {
                    n++;
                }
                else
                {
                    slotIndex = n;
                    return true;
                }
            }

            slotIndex = n;
            return false;
        }
    }
}
