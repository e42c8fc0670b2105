/*
 * Exposes the attached control typed as the expedition revive popup control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class ExpeditionRevivePopup : AObjectControl
    {
        public NGameObject.NControl.ExpeditionRevivePopup Control { get { return GetControl() as NGameObject.NControl.ExpeditionRevivePopup; } }
    }
}
