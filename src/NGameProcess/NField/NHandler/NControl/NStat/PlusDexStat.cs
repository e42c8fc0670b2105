/*
 * Stat plus button whose four input callbacks all have empty bodies, so presses change nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStat
{
    using NBase.NObject;

    public class PlusDexStat : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { }
    }
}
