/*
 * Calls the stat function's Close when the stat window's close button is released; the other
 * callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NStat
{
    using NBase.NObject;

    public class CloseButton : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NFunction.Stat.Close();
        }
    }
}
