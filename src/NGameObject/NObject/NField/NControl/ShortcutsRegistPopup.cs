/*
 * Models what a shortcut registration popup works with: a base slot record carrying item data and
 * slot numbers, two derived kinds that add pet data and pet buff skill data, and a dictionary of
 * slots keyed by int. The dictionary can be swapped as a whole through its setter, so anyone
 * holding the previous dictionary reference keeps seeing the old contents.
 */
namespace NGameObject.NObject.NField.NControl
{
    using global::System.Collections.Generic;
    using ClientLogic.Table.NFlyweight.NBattle.NSkill;
    using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

    public class ShortcutsRegistPopup : AObjectControl
    {
        new public NGameObject.NControl.ShortcutsRegistPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.ShortcutsRegistPopup; }
        }

        public enum SlotType
        {
            Item,
            PetBuffSkill,
            BuffItem,
            FeverBuff,
        }

        public class Slot
        {
            public SlotType slotType;
            public bool IsClearSlot { get; set; }
            public ulong ItemNo { get; set; }
            public int StackCount { get; set; }
            public BinaryFlyweight Flyweight { get; set; }
            public bool IsExpired { get; set; }
            public int slotNum { get; set; }
            public int slotSubNum { get; set; }
        }

        public class Pet : Slot
        {
            public bool IsShopShortcut { get; set; }
        }

        /// <summary>
        /// Adds a client skill flyweight alongside the item flyweight inherited from Slot.
        /// </summary>
        public class PetBuffSkill : Slot
        {
            public int PetDeckSlotIndex { get; set; }
            public ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight SkillFlyweight { get; set; }
            public bool RegistEnableSkill { get; set; }
        }

        /// <summary>
        /// Popup-level slot type, kept separately from each Slot's own slotType field.
        /// </summary>
        public SlotType slotType;

        private Dictionary<int, Slot> dicSlot = new Dictionary<int, Slot>();

        public Dictionary<int, Slot> DicSlot
        {
            get { return this.dicSlot; }
            set { this.dicSlot = value; }
        }
    }
}
