/*
 * Handles a release on the cart button of the crystal-shop item popup. A non-empty message key in
 * the shared UI temp slot is shown, and nothing else happens. Otherwise the handler looks up the
 * shop entry for its stored index and closes and unloads the item info popup. It then appends a
 * new cart entry to the shop control's cart list if the list is shorter than the number of cart
 * slots, and redraws the cart and the preview. The private SetPreview overloads compare an item
 * with each cart entry, or with each item of a package entry, and act on the first item category
 * they share.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop
{
    using global::Logic.NTable.NDynamic;

    using global::NGameObject.NControl;
    using global::NGameObject.NControl.NCristalShop;
    using global::NGameObject.NControl.NCristalShop.NCart;

    using global::NGameObject.NObject;
    using global::NGameObject.NObject.NField;
    using global::NGameObject.NObject.NField.NControl;


    using global::NGameProcess.NField.NFunction;
    using global::NGameProcess.NField.NFunction.NCristalShop;

    /// <summary>
    /// Input handler tied to one crystal shop row. Only OnUp does any work; the down, long-down and
    /// hover callbacks are empty.
    /// </summary>
    public class BtnCart : global::NBase.NObject.IHandler
    {
        /// <summary>
        /// Index into the dynamic crystal shop container, fixed at construction. It is used for the
        /// table lookup and is also stored in the new cart entry.
        /// </summary>
        private int cristalShopIndex;
        public BtnCart(int cristalShopIndex)
        {
            this.cristalShopIndex = cristalShopIndex;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // The shared temp key is cast to string. A non-empty value is treated as a message
            // key, is notified, and blocks the add. A null or empty value lets the handler
            // continue.
            string error = (string)UIBase.NComponent.Static.Instance.Temp.Key;
            if (string.IsNullOrEmpty(error) == false)
            {
                NFunction.NUI.SystemMessage.Notify(error);
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The search result is used with no null check, so the stored index is expected to
            // resolve to a row.
            global::Logic.NTable.NDynamic.CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(this.cristalShopIndex);

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = cristalShop.ItemFlyweight;
            // The focus is cleared and the popup unloaded before the field reference is set to
            // null. The popup therefore closes whether or not the add below succeeds.
            field.ItemInfoPopup.FocusItem = null;
            NFunction.NResource.NUI.Loader<global::NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;

            global::NGameObject.NControl.CristalShop m_CristalShop = global::NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            // cur counts the entries already in the cart and max counts the visual cart slots. For
            // example, with 5 slots and 5 entries, cur >= max holds, so the failure popup is shown
            // instead of adding a sixth entry.
            int cur = m_CristalShop.Cart.CartDataList.Count;
            int max = m_CristalShop.Cart.CartSlotList.Count;

            if (cur >= max)
            {
                m_CristalShop.Display.PopupMoveCartFail.gameObject.SetActive(true);
                return;
            }

            // The entry keeps both the shop index and the item flyweight. SetPreview later
            // re-queries the shop table through the stored index and reads the item through
            // ItemFly.
            global::NGameObject.NControl.NCristalShop.Cart.CartData cartData = new global::NGameObject.NControl.NCristalShop.Cart.CartData(this.cristalShopIndex, itemFly);

            m_CristalShop.Cart.CartDataList.Add(cartData);

            // The cart is redrawn before the preview, and both run after the list has changed.
            NFunction.NCristalShop.CristalShop.CartReflash();
            NFunction.NCristalShop.CristalShop.PreviewReflash();
        }

        /// <summary>
        /// For each cart entry, passes the given item and the entry's item to the three-argument
        /// overload. When the entry's shop row lists package items, it passes each package item
        /// instead.
        /// </summary>
        private void SetPreview(global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly
                                , global::NGameObject.NControl.CristalShop cristalShop)
        {
            global::NGameObject.NControl.NCristalShop.NCart.Preview preview = cristalShop.Cart.Preview;

            foreach (global::NGameObject.NControl.NCristalShop.Cart.CartData carSlotData in cristalShop.Cart.CartDataList)
            {
                global::Logic.NTable.NDynamic.CristalShop cartCashTable = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(carSlotData.cristalShopFlyIndex);
                // Zero package items marks a single-item row, so the entry's own flyweight is
                // compared.
                if (cartCashTable.PackageItemList.Count == 0)
                    this.SetPreview(itemFly, carSlotData.ItemFly, cristalShop);
                else
                {
                    foreach (global::Logic.NTable.NDynamic.CristalShop.PackageItemData CashPakageData in cartCashTable.PackageItemList)
                        this.SetPreview(itemFly, CashPakageData.ItemFlyweight, cristalShop);
                }
            }
        }

        /// <summary>
        /// Tests the categories in a fixed order: vehicle, title, pet, pet equip, name plate, chat
        /// balloon, weather effect, equip. The first category the given item has decides the
        /// outcome. If the cart item lacks that category, the method returns with no change.
        /// Otherwise it resets the matching preview part or, for equips, removes the item from the
        /// character preview, and then returns. Later categories are not tested once one has
        /// matched.
        /// </summary>
        private void SetPreview(global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly
                                , global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight cartItemFly
                                , global::NGameObject.NControl.CristalShop cristalShop)
        {
            global::NGameObject.NControl.NCristalShop.NCart.Preview preview = cristalShop.Cart.Preview;

            bool isCartPreview = false;
            global::Logic.NTable.NFlyweight.NItem.Item.BinaryVehicle vehicle = itemFly.Vehicle;
            if (vehicle.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryVehicle cartVehicle = cartItemFly.Vehicle;
                if (cartVehicle.Null == true)
                    return;
                preview.Vehicle.Init();
                isCartPreview = true;
                return;
            }

            // Title data is read from the client-side flyweight reached through pair, so both
            // items are cast to the client type before their titles are compared.
            global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFly2 = itemFly.pair as global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryTitle title = itemFly2.Title;
            if (title.Null == false)
            {
                global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight cartItemFlyweight = cartItemFly.pair as global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                global::ClientLogic.Table.NFlyweight.NItem.Item.BinaryTitle cartTitle = cartItemFlyweight.Title;
                if (cartTitle.Null == true)
                    return;
                isCartPreview = true;
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Item.BinaryPet pet = itemFly.Pet;
            if (pet.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryPet cartPet = cartItemFly.Pet;
                if (cartPet.Null == true)
                    return;
                preview.Pet.PetInit();
                isCartPreview = true;
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Item.BinaryPetEquip petEquip = itemFly.PetEquip;
            if (petEquip.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryPetEquip cartPetEquip = cartItemFly.PetEquip;
                if (cartPetEquip.Null == true)
                    return;
                preview.Pet.PetEquipInit();
                isCartPreview = true;
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Item.BinaryNamePlate namePlate = itemFly.NamePlate;
            if (namePlate.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryNamePlate cartNamePlate = cartItemFly.NamePlate;
                if (cartNamePlate.Null == true)
                    return;
                isCartPreview = true;
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Item.BinaryChatBalloon chatBalloon = itemFly.ChatBalloon;
            if (chatBalloon.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryChatBalloon cartChatBalloon = cartItemFly.ChatBalloon;
                if (cartChatBalloon.Null == true)
                    return;
                isCartPreview = true;
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Item.BinaryWeatherEffect weatherEffect = itemFly.WeatherEffect;
            if (weatherEffect.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryWeatherEffect cartWeatherEffect = cartItemFly.WeatherEffect;
                if (cartWeatherEffect.Null == true)
                    return;
                preview.WeatherEffect.SetWeatherEffectItemFly(null);
                isCartPreview = true;
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Item.BinaryEquip equip = itemFly.Equip;
            if (equip.Null == false)
            {
                global::Logic.NTable.NFlyweight.NItem.Item.BinaryEquip cartEquip = cartItemFly.Equip;
                if (cartEquip.Null == true)
                    return;
                // Equips match only when both use the same parts code. For example, two "Ring"
                // codes match, but a ring and a pendant do not, and the method returns.
                string target = equip.Parts.Code.Value;
                string cartTarget = cartEquip.Parts.Code.Value;
                if (target.Equals(cartTarget) == false)
                    return;

                preview.Character.Remove(itemFly);
                isCartPreview = true;
                return;


            }
        }
    }
}
