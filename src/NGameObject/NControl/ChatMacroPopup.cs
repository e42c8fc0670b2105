/*
 * Holds the macro picker popup's widgets: a close button, a modify button, and five macro buttons
 * with their five label texts. ButtonClose is registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ChatMacroPopup : IControl
    {
        public CUIButton ButtonClose;

        public CUIButton ButtonMotify;

        public CUIButton ButtonMacro1;

        public CUIButton ButtonMacro2;

        public CUIButton ButtonMacro3;

        public CUIButton ButtonMacro4;

        public CUIButton ButtonMacro5;

        public CUIText Macro1;

        public CUIText Macro2;

        public CUIText Macro3;

        public CUIText Macro4;

        public CUIText Macro5;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ButtonClose);
        }
    }
}
