/*
 * Typed access to the expedition exit popup control; null for any other control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class ExpeditionExitPopup : AObjectControl
    {
        public NGameObject.NControl.ExpeditionExitPopup Control { get { return GetControl() as NGameObject.NControl.ExpeditionExitPopup; } }
    }
}
