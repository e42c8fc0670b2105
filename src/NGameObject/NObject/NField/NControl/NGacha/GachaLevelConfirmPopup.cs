/*
 * Holds an isOneTime flag, true by default, for the gacha level confirm popup, and exposes its
 * control.
 */
namespace NGameObject.NObject.NField.NControl.NGacha
{
    public class GachaLevelConfirmPopup : AObjectControl
    {
        public bool isOneTime = true;

        public NGameObject.NControl.NGacha.GachaLevelConfirmPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.NGacha.GachaLevelConfirmPopup; }
        }
    }
}
