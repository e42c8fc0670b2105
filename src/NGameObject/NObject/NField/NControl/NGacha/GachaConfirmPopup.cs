/*
 * Holds no state and gives typed access to the gacha confirmation popup's control.
 */
namespace NGameObject.NObject.NField.NControl.NGacha
{
    public class GachaConfirmPopup : AObjectControl
    {
        public NGameObject.NControl.NGacha.GachaConfirmPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.NGacha.GachaConfirmPopup; }
        }
    }
}
