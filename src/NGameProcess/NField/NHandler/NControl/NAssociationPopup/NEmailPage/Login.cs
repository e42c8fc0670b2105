/*
 * On release, calls a request on the facade held by the NGameObject.NToy static instance; press,
 * long-press and hover are ignored.
 */
using NBase.NObject;
using NGameObject.NToy;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NEmailPage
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
            // Calls GetCyletixSn on the facade.
            NGameObject.NToy.Static.Instance.Facade.GetCyletixSn();
        }
    }
}
