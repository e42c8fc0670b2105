using System.Collections.Generic;
using Item = Logic.NTable.NFlyweight.NItem.Item;

namespace NGameObject.NControl.NStore.NCatalog.NPreview
{
    /// <summary>
    /// Cart of the preview page: one entry per cart slot, each with the items it shows on the
    /// preview character.
    /// </summary>
    public class Cart : UnityEngine.MonoBehaviour
    {
        public class CartData
        {
            public Logic.NTable.NDynamic.CristalShop CristalShopFly;

            // Items of this slot worn by the preview character, by item index.
            public Dictionary<int, Item.BinaryFlyweight> EquipIndicateTree = new Dictionary<int, Item.BinaryFlyweight>();
        }

        public List<CartData> CartDataList = new List<CartData>();

        // One slot per entry the cart can hold, in order.
        public List<CartSlot> CartSlotList = new List<CartSlot>();

        // Work list for taking a slot's items off the preview while its tree changes.
        public List<Item.BinaryFlyweight> TempRemoveEquipIndicateList = new List<Item.BinaryFlyweight>();

        public void Initialize()
        {
            CartDataList.Clear();
            TempRemoveEquipIndicateList.Clear();
        }
    }
}
