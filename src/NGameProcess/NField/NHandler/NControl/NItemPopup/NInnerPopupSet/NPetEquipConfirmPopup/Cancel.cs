/*
 * Cancel button of the pet equipment confirm popup, which closes that inner popup by its type when
 * released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetEquipConfirmPopup
{
    public class Cancel : NBase.NObject.IHandler
    {
        public Cancel()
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
            // Only this popup's type is passed, so no other popup closes.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetEquipConfirmPopup);
        }
    }
}
