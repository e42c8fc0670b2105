/*
 * Holds a quick-equip popup's slots in an int-keyed dictionary that lives as long as the instance,
 * along with a focused item and a list of permission parts that stays null until assigned.
 */
namespace NGameObject.NObject.NField.NControl
{
    using global::System.Collections.Generic;
    using Logic.NFeature;
    using Logic.NFeature.NAgent;
    using NGameObject.NControl;

    public class SuitQuickEquipPopup : AObjectControl
    {
        new public NGameObject.NControl.SuitQuickEquipPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.SuitQuickEquipPopup; }
        }

        public class Slot
        {
            public bool IsClearSlot;
            public Item logicItem;
        }

        public new Item FocusItem { get; set; }

        private Dictionary<int, Slot> dicSlot = new Dictionary<int, Slot>();

        public Dictionary<int, Slot> DicSlot
        {
            get { return this.dicSlot; }
        }

        public List<string> permissionPartsList;
    }
}
