/*
 * Confirm button of the pet equipment replace popup. It sends the same install request as the
 * plain confirm popup and then closes this popup.
 */
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetEquipReplacePopup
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
            // Uses the same arguments as the confirm popup: the slot from PetEquipSlotSelect, the
            // item number and its package index.
            CQ_InstallPetEquipItem.Send(
                this.info.ContentsData.PetEquipSlotSelect.SlotIndex,
                this.info.ItemFeature.Base.ItemNo,
                this.info.ItemFeature.Base.Flyweight.Package.Index.Value);

            // Closes only the replace popup after sending.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetEquipReplacePopup);
        }
    }
}
