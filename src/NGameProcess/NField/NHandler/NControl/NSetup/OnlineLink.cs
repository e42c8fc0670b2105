/*
 * Handler for the online link option in settings; every event, release included, does nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NSetup
{
    public class OnlineLink : global::NBase.NObject.IHandler
    {
        public OnlineLink()
        {
        }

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
