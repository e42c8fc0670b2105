/*
 * Holds no state and gives typed access to the gacha popup shown when crystals run short.
 */
namespace NGameObject.NObject.NField.NControl.NGacha
{
    public class GachaLackCristalPopup : AObjectControl
    {
        public NGameObject.NControl.NGacha.GachaLackCristalPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.NGacha.GachaLackCristalPopup; }
        }
    }
}
