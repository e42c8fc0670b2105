/*
 * Holds item icon, grade, name and count widgets with confirm and cancel buttons; SetBackButton
 * pushes BtnCancel onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupDropPopup : IControl
    {
        // --------------------------------------------------------------------
        // IComponentData
        // --------------------------------------------------------------------
        public CUIItemIcon ItemIcon;
        /// <summary>
        /// ItemGrade uses the same CUIItemIcon type as ItemIcon.
        /// </summary>
        public CUIItemIcon ItemGrade;
        public CUIText ItemName;
        public CUIText ItemCount;

        public CUIButton BtnConfirm;
        public CUIButton BtnCancel;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnCancel);
        }

        /// <summary>
        /// Overridden with an empty body, so calling SetTutorial sets nothing up.
        /// </summary>
        public override void SetTutorial()
        {

        }
    }
}
