/*
 * Closes the gold apple popup through GoldApplePopup.Close when released; it keeps no state, and
 * its press, long-press and hover callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NGoldApple
{
    public class Close : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.GoldApplePopup.Close();
        }
    }
}
