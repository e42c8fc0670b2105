/*
 * On release, sends the ID through AssociationPopup.SendID; press, long-press and hover have no
 * effect.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NIDList
{
    public class Confirm : IHandler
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
            AssociationPopup.SendID();
        }
    }
}
