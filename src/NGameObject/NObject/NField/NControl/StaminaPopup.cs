/*
 * Exposes the attached control cast to the stamina popup type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class StaminaPopup : AObjectControl
    {
        new public NGameObject.NControl.StaminaPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.StaminaPopup; }
        }
    }
}
