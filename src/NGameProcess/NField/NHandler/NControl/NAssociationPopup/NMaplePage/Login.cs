/*
 * On release, submits the maple page login through AssociationPopup.SendLogin; press, long-press
 * and hover are left empty.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NMaplePage
{
    public class Login : IHandler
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
            AssociationPopup.SendLogin();
        }
    }
}
