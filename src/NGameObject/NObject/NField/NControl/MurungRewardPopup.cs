/*
 * Holds no state and gives typed access to the Murung reward popup's control.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class MurungRewardPopup : AObjectControl
    {
        public NGameObject.NControl.MurungRewardPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MurungRewardPopup; }
        }
    }
}
