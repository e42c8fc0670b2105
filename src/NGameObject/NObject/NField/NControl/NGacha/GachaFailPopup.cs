/*
 * Keeps a failure message for the gacha fail popup and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl.NGacha
{
    public class GachaFailPopup : AObjectControl
    {
        /// <summary>
        /// Null until it is assigned.
        /// </summary>
        public string faileMessage;

        public NGameObject.NControl.NGacha.GachaFailPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.NGacha.GachaFailPopup; }
        }
    }
}
