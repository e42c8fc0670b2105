/*
 * Holds a popup with close and OK buttons and an array of effect buttons. Close is registered for
 * back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class DamageEffectPopup : IControl
    {
        public CUIButton BtnClose;

        public CUIButton BtnOk;

        public CUIButton[] BtnEffects;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
