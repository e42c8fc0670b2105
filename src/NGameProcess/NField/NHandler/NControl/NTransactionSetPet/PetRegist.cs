/*
 * Opens the shortcut registration popup listing the user's pet items. OnUp loads the popup unless
 * one already exists, then fills its DicSlot with one entry per pet item in the bag and adds a
 * shop-shortcut entry at the end. Both load callbacks enable the control, hide the init-slot
 * button, attach a close handler and build the list from DicSlot.Count. The touch handler for each
 * list item is tied to the pet deck tab that is selected when the list is built.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class PetRegist : IHandler
    {
        public PetRegist()
        {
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
            var field = NGameObject.NObject.Static.Instance.Field;

            // The field keeps only one popup. A tap while it exists does nothing, so the slot list
            // is not rebuilt.
            if (field.ShortcutsRegistPopup != null)
                return;

            field.ShortcutsRegistPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>
                .Load(LoadCompleteShortcutsRegistPopup);

            var slot = field.ShortcutsRegistPopup.DicSlot;

            // Each entry is keyed by the current count, so clearing first makes the keys start at
            // zero. For example, with two pet items the keys are 0 and 1, and the shop entry gets
            // 2.
            slot.Clear();

            foreach (var slotPair in Logic.Static.Entity.User.Bag.SortTree)
            {
                // Bag entries whose key has no pet data are skipped, so only pet items reach the
                // list.
                if (slotPair.Key.Pet.Null)
                    continue;
                // Every item under this key shares this flyweight. The as-cast gives null when
                // pair is not a BinaryFlyweight.
                var Flyweight = slotPair.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                foreach (var item in slotPair.Value)
                {
                    NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet pet = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet();
                    pet.ItemNo = item.Base.ItemNo;
                    pet.Flyweight = Flyweight;
                    pet.IsShopShortcut = false;

                    // Items without a Period are treated as not expired.
                    if (item.Period != null)
                        pet.IsExpired = item.Period.IsExpire;
                    else
                        pet.IsExpired = false;

                    slot.Add(slot.Count, pet);
                }
            }

            // The shop shortcut is appended after all pet items and is given no item number or
            // flyweight.
            NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet shopper = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet();

            shopper.IsShopShortcut = true;

            slot.Add(slot.Count, shopper);
            field.ShortcutsRegistPopup.DicSlot = slot;
        }

        static void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);

            field.ShortcutsRegistPopup.Control.Enable(true);
            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();

            // The selected tab is cast to byte, so each touch registers into the deck slot that
            // was shown when the list was built.
            NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetItem(
                (byte)(int)field.Suit.Control.suit.PetGroup.SelectedTab));
            NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
        }

        static void LoadCompleteShortcutsRegistPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            // This overload first passes the loaded object to the field's generic UI load step. It
            // is the only one that applies the common font at the end.
            field.LoadCompleteUI(obj, context);

            field.ShortcutsRegistPopup.Control.Enable(true);
            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();

            NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetItem(
                (byte)(int)field.Suit.Control.suit.PetGroup.SelectedTab));
            NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();

            Common.SetFont(field.ShortcutsRegistPopup.Control);
        }
    }
}
