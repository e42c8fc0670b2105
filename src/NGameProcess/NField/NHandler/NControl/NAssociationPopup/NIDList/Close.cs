/*
 * Closes only the ID list of the association popup, through AssociationPopup.CloseIDList, on
 * release; press, long-press and hover are no-ops.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NIDList
{
    public class Close : IHandler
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
            AssociationPopup.CloseIDList();
        }
    }
}
