/*
 * Confirm button of the pet equipment install popup, which sends the install request and then
 * closes this popup.
 */
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetEquipConfirmPopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        private NGameObject.NControl.NItemPopup.NData.Info info;

        public Confirm(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            this.info = info;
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
            // The slot index comes from the PetEquipSlotSelect data that SelectEquipSlot stored
            // before this popup opened. The item's package index is sent with its number.
            CQ_InstallPetEquipItem.Send(
                this.info.ContentsData.PetEquipSlotSelect.SlotIndex,
                this.info.ItemFeature.Base.ItemNo,
                this.info.ItemFeature.Base.Flyweight.Package.Index.Value);

            // The popup closes right after sending, without waiting for any reply.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetEquipConfirmPopup);
        }
    }
}
