/*
 * Opens the toad hammer item selection list on touch release through
 * StarforceUpgrade.OpenToadHammerItemSelect. All other callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NToadHammer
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
            NFunction.StarforceUpgrade.OpenToadHammerItemSelect();
        }

        #endregion
    }
}
