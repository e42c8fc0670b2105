/*
 * Closes the expedition info popup on release by delegating to Expedition.OnOpenInfoClose; the
 * other input events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameProcess.NField.NFunction.NExpedition;

    public class Close : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NGameProcess.NField.NFunction.NExpedition.Expedition.OnOpenInfoClose();
        }
    }
}
