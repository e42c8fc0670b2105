/*
 * Typed access to the expedition ranking control, plus a firstOpen flag that starts true.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    public class ExpeditionRankingPopup : AObjectControl
    {
        public NGameObject.NControl.ExpeditionRankingPopup Control { get { return GetControl() as NGameObject.NControl.ExpeditionRankingPopup; } }
        public bool firstOpen = true;
    }
}
