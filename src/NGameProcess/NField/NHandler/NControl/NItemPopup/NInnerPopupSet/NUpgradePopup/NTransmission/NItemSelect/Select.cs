/*
 * Releasing a row's select button in the transmission item list chooses that item, through the
 * upgrade popup's drawing functions.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NTransmission.NItemSelect
{
    public class Select : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectTransmissionItem();
        }
    }
}
