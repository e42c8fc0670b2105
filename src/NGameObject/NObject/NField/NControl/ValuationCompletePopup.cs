/*
 * Exposes the attached control cast to the valuation complete popup type, or null when it differs.
 */
namespace NGameObject.NObject.NField.NControl
{

    public class ValuationCompletePopup : AObjectControl
    {
        new public NGameObject.NControl.ValuationCompletePopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.ValuationCompletePopup; }
        }
    }
}
