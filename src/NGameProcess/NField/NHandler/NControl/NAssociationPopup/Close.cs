/*
 * Closes the association popup when the control is released; press, long-press and hover do
 * nothing, so only OnUp acts.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup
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
            AssociationPopup.Close();
        }
    }
}
