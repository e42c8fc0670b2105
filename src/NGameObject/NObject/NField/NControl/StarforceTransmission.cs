/*
 * Exposes the attached control cast to the transmission control type, or null when it differs.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class StarforceTransmission : AObjectControl
    {
        new public NGameObject.NControl.StarforceTransmission Control
        {
            get { return this.GetControl() as NGameObject.NControl.StarforceTransmission; }
        }
    }
}
