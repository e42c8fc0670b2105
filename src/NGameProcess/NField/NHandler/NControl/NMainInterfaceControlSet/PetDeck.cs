/*
 * Accepts every touch event on the pet deck control and does nothing in response, because all four
 * handler methods are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class PetDeck : NBase.NObject.IHandler
    {
        #region IHandler 멤버

        public void OnDown()
        {
            //do nothing
        }

        public void OnLongDown()
        {
            //do nothing
        }

        public void OnHover()
        {
            //do nothing
        }

        public void OnUp()
        {
            //do nothing
        }

        #endregion
    }
}
