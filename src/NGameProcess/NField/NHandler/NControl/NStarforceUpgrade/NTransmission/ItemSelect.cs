/*
 * Opens the transmission item selection list on touch release through
 * StarforceUpgrade.OpenTransmissionItemSelect. Down, long-down and hover are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission
{
    public class ItemSelect : NBase.NObject.IHandler
    {
        public ItemSelect()
        {
        }

        #region IHandler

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
            NFunction.StarforceUpgrade.OpenTransmissionItemSelect();
        }

        #endregion
    }
}
