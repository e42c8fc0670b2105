/*
 * Exposes the attached control cast to the warp popup control type, or null when it differs.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class StarForceFieldWarpPopup : AObjectControl
    {

        new public NGameObject.NControl.StarForceFieldWarpPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.StarForceFieldWarpPopup; }
        }

    }
}
