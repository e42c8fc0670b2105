/*
 * Opens the pet equipment upgrade popup on release. It maps the selected pet tab to a deck slot
 * and checks that the pet's equip item can still level up, telling the player when it cannot. If
 * no such popup exists yet, it starts loading one and stores the slot on it. LoadComplete then
 * enables the popup, sets its Ok and Cancel handlers and refreshes it from the slot's offset.
 */
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject.NField.NControl;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Swift.Infra;
using UnityEngine;
using NGameObject.NResource;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class UpgradePetEquip : IHandler
	{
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
            Pet group = Static.Instance.Field.Suit.Control.suit.PetGroup;

            // The SlotMax tab has no deck slot; any other tab value doubles as the byte slot key.
            if (Pet.ETab.SlotMax == group.SelectedTab)
            { 
                return;
            }
            
            byte slotIndex = (byte)group.SelectedTab;
            PetDeck.Slot slot = null;

            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out slot);

            if (null == slot)
            {
                return;
            }

            // Without both an equip item and its level there is nothing to upgrade.
            if( slot.item.Pet.EquipItemFlyweight == null || slot.item.Pet.EquipItemLevel == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_NotExistUpgradeItem");
                return;
            }

            if( slot.item.Pet.EquipItemLevel.Next == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_UpgradeMaxLevel");
                return;
            }

            NGameObject.NObject.Field field = Static.Instance.Field;
            // Only one upgrade popup may exist, so a second release while one is loaded or loading
            // does nothing.
            if(field.PetUpgradeEquipPopup != null)
            {
                return;
            }

            field.PetUpgradeEquipPopup = Loader<PetUpgradeEquipPopup>.Load(LoadComplete);
            // LoadComplete reads this slot's offset to refresh the popup, so the slot must be
            // stored before that callback runs.
            field.PetUpgradeEquipPopup.slot = slot;

        }

        void LoadComplete(NGameObject.NObject.NField.NControl.PetUpgradeEquipPopup objectControl)
        {
            NGameObject.NObject.Field field = Static.Instance.Field;
            Trace.Assert(objectControl == field.PetUpgradeEquipPopup);

            field.PetUpgradeEquipPopup.Control.Enable();
            field.PetUpgradeEquipPopup.Control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetUpgradeEquipPopup.Ok();
            field.PetUpgradeEquipPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetUpgradeEquipPopup.Cancel();

            NGameProcess.NField.NFunction.Pet.RefreshUpgradeEquipPopup(field.PetUpgradeEquipPopup.slot.offset);
        }

        /// <summary>
        /// Unlike the other overload, it first hands the loaded asset to the field's LoadCompleteUI
        /// and finishes by setting the popup's fonts.
        /// </summary>
        void LoadComplete(UnityEngine.Object obj, IContext context)
        {
            NGameObject.NObject.Field field = Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            field.PetUpgradeEquipPopup.Control.Enable();
            field.PetUpgradeEquipPopup.Control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetUpgradeEquipPopup.Ok();
            field.PetUpgradeEquipPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetUpgradeEquipPopup.Cancel();

            NGameProcess.NField.NFunction.Pet.RefreshUpgradeEquipPopup(field.PetUpgradeEquipPopup.slot.offset);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.PetUpgradeEquipPopup.Control);
        }
	}
}
