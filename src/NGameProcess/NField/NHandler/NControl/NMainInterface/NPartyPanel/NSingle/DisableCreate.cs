/*
 * On release this only reports a server failure message chosen by a fixed numeric id. No party is
 * created.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle
{
    public class DisableCreate : NBase.NObject.IHandler
    {
        public DisableCreate() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(271581185);
        }
    }
}
