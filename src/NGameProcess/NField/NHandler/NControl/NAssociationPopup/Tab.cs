/*
 * Tab handler for the association popup whose press, long-press, hover and release callbacks all
 * do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup
{
    public class Tab : NBase.NObject.IHandler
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

        }
    }
}
