/*
 * Typed access to the expedition revive limit popup control; the as-cast yields null when the
 * attached control is of another type.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameObject.NControl;

    public class ExpeditionReviveLimitPopup : AObjectControl
    {
        public NGameObject.NControl.ExpeditionReviveLimitPopup Control { get { return GetControl() as NGameObject.NControl.ExpeditionReviveLimitPopup; } }
    }
}
