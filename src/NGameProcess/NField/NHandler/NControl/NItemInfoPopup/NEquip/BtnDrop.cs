/*
 * Forwards a release on the drop button to the shared drop routine, but only while the wrapped
 * button reports itself active. A release on an inactive button does nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameObject.NObject;

    using global::NGameProcess.NField.NFunction.NItemInfoPopup;

    using global::UIBase.NComponent;

    public class BtnDrop : global::NBase.NObject.IHandler
    {   
        /// <summary>
        /// Button passed in at construction; its IsActive state is read on every release.
        /// </summary>
        private CUIButton btnDrop;

        public BtnDrop(CUIButton btnDrop)
        {
            this.btnDrop = btnDrop;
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
            global::NGameObject.NControl.ItemInfoPopup itemInfoPopup = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            if (this.btnDrop.IsActive == false)
                return;
            NFunction.NItemInfoPopup.Common.DropItem();
        }
    }
}
