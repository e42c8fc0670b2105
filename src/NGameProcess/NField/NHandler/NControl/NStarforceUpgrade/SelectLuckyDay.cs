/*
 * Forwards a touch release on the lucky day option to StarforceUpgrade.OnLuckyDaySelected. The
 * handler has no state and its other callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class SelectLuckyDay : NBase.NObject.IHandler
    {
        public SelectLuckyDay()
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
            NFunction.StarforceUpgrade.OnLuckyDaySelected();
        }
        #endregion
    }
}
