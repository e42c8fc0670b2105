/*
 * Holds a flyweight index for the warp confirmation popup, and exposes the attached control cast
 * to the matching type, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using Logic.NFeature.NAgent;
    using NGameObject.NControl;

    public class StarForceFieldWarpConfirmPopup : AObjectControl
    {
        new public NGameObject.NControl.StarForceFieldWarpConfirmPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.StarForceFieldWarpConfirmPopup; }
        }

        public ushort flyweightIndex;
    }
}
