/*
 * A handler whose four events all do nothing, so pressing this control has no effect.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class ChatMacro : NBase.NObject.IHandler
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

        }
    }
}
