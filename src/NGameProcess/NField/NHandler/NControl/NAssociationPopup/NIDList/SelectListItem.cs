/*
 * Selects an ID list entry on release by calling AssociationPopup.SelectID; press, long-press and
 * hover do nothing here.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NIDList
{
    public class SelectListItem : IHandler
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
            AssociationPopup.SelectID();
        }
    }
}
