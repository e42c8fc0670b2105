/*
 * Exposes the generic PopupControl, found under NPopupControl, by casting GetControl, which yields
 * null on a mismatch.
 */
namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class PopupControl : AObjectControl
        {
            public NGameObject.NControl.NPopupControl.PopupControl Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.NPopupControl.PopupControl;
                }
            }

        }
    }
}
