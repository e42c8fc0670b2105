/*
 * Confirms the item chosen in the toad hammer selection list on release by calling
 * StarforceUpgrade.SelectToadHammerItem. The other callbacks do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NItemSelect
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
            NFunction.StarforceUpgrade.SelectToadHammerItem();
        }

        #endregion
    }
}
