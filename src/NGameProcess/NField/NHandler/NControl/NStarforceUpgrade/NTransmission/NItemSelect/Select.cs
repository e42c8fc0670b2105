/*
 * Confirms the item chosen in the transmission selection list on release by calling
 * StarforceUpgrade.SelectTransmissionItem. The other callbacks do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NItemSelect
{
    public class Select : NBase.NObject.IHandler
    {
        public Select()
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
            NFunction.StarforceUpgrade.SelectTransmissionItem();
        }

        #endregion
    }
}
