/*
 * Sends one fixed develop command string to the server on release. Nothing is checked first, and
 * no reply is handled here.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class ZakumEnter : NBase.NObject.IHandler
    {
        public ZakumEnter() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Gstar EnterZakum Zakum_01_P01");
        }
    }
}
