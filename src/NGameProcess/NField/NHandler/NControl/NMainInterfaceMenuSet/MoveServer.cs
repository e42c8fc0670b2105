/*
 * On release, switches the server move menu object on and straight back off within the same call.
 */
using NBase.NObject;
using NGameObject.NObject;
using Static = NGameObject.NObject.Static;


namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class MoveServer : IHandler
    {
        public MoveServer()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            Field field = Static.Instance.Field;
            field.MainInterface.Control.MenuContainer.ServerMoveMenu.gameObject.SetActive(true);
            // The object ends inactive, but Unity still runs its components' OnEnable and then
            // OnDisable during these two calls.
            field.MainInterface.Control.MenuContainer.ServerMoveMenu.gameObject.SetActive(false);
        }
    }
}
