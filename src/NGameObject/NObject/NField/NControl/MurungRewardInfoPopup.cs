/*
 * Holds no state and gives typed access to the Murung reward info popup's control.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class MurungRewardInfoPopup : AObjectControl
    {
        public NGameObject.NControl.MurungRewardInfoPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MurungRewardInfoPopup; }
        }
    }
}
