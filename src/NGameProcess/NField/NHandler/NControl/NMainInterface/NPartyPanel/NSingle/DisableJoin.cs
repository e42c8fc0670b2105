/*
 * On release this only reports a server failure message chosen by a fixed numeric id, a different
 * one from the create handler's. No join is attempted.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle
{
    public class DisableJoin : NBase.NObject.IHandler
    {
        public DisableJoin() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(271593473);
        }
    }
}
