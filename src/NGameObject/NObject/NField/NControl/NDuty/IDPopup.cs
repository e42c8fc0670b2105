/*
 * Holds no state and gives typed access to the NDuty.IDPopup control.
 */
namespace NGameObject.NObject.NField.NControl.NDuty
{
    public class IDPopup : AObjectControl
    {
        public NGameObject.NControl.NDuty.IDPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.NDuty.IDPopup; }
        }
    }
}
