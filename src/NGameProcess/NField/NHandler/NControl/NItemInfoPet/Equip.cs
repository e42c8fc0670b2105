/*
 * Starts equipping a pet item from its info popup by opening a pet slot selection popup. OnUp
 * requires the equip button to be visible and a focus item to exist. The player's class must match
 * the pet's class when the pet has one, and the player's level must reach the pet's level. It then
 * loads PetSlotSelectPopup and stores the item on it. CallbackLoadComplete closes the info popup,
 * shows the slot popup in pet-select mode and gives every slot button one shared SelectSlot
 * handler.
 */
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NBase.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Swift.Infra;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPet
{
    public class Equip : IHandler
    {
        public Equip()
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
            // A release is ignored unless the active form of the equip button is shown in the
            // hierarchy.
            if (NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Active.gameObject.activeInHierarchy == false)
            {
                return;
            }

            Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
            if (item == null)
            {
                return;
            }

            string selfClassCode = Logic.Static.Entity.User.Property.Player.Job.Class.Code;
            Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight itemClass = item.Base.Flyweight.Pet.Class;
            // A pet with no class accepts any player class; otherwise the class codes must match.
            if (itemClass != null &&
                selfClassCode != itemClass.Code)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_BadClassCondition");
                return;
            }

            int selfPlayerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // Example: player level 30 with pet level 35 shows the level message, while level 35
            // passes.
            if (selfPlayerLevel < item.Base.Flyweight.Pet.Level)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_BadLevelCondition");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // An open slot popup blocks a second load.
            if (field.PetSlotSelectPopup != null)
            {
                return;
            }

            field.PetSlotSelectPopup = Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Load(CallbackLoadComplete);
            field.PetSlotSelectPopup.FocusItem = item;
        }

        private void CallbackLoadComplete(NGameObject.NObject.NField.NControl.PetSlotSelectPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.PetSlotSelectPopup);

            // The info popup closes only once the slot popup is ready, and its item has already
            // been copied to PetSlotSelectPopup.FocusItem in OnUp.
            if (field.ItemInfoPopup != null)
            {
                field.ItemInfoPopup.FocusItem = null;
                Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
            }

            field.PetSlotSelectPopup.Control.Enable(true);
            field.PetSlotSelectPopup.Control.SetType(NGameObject.NControl.PetSlotSelectPopup.EType.PetSelect);
            field.PetSlotSelectPopup.Control.PetSelect.CloseButton.Handler = new NPetSlotSelectPopup.Close();
            StackBackButton.Push(field.PetSlotSelectPopup.Control.PetSelect.CloseButton);

            NPetSlotSelectPopup.SelectSlot handler = new NPetSlotSelectPopup.SelectSlot();
            foreach (NGameObject.NControl.NPetSlotSelectPopup.PetSelect.Slot s in field.PetSlotSelectPopup.Control.PetSelect.ListSlot)
            {
                // Each button returns its slot index as its key, which is how the single shared
                // handler tells slots apart.
                s.Button.SetReturnKey(s.Index);
                s.Button.Handler = handler;

                Logic.NFeature.NProperty.PetDeck.Slot slot = null;
                bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(s.Index, out slot);
                // Empty slots get SetState(false, true) and their icon is left as is; filled slots
                // get SetState(true, true) and show the stored pet's icon.
                if (result == false)
                {
                    s.Button.SetState(false, true);
                }
                else
                {
                    s.Button.SetState(true, true);
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item_table = slot.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    s.Icon.SetSpriteCustomSize(item_table.IconName, 2);
                }
            }
        }
    }
}
