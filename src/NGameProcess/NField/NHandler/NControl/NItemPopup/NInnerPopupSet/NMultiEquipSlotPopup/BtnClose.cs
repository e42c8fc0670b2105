/*
 * Close button of the multi-equip slot popup, which closes that inner popup by its type when
 * released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NMultiEquipSlotPopup
{
    public class BtnClose : NBase.NObject.IHandler
    {
        public BtnClose()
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
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupMultiEquipSlotPopup);
        }
    }
}
