using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    /// <summary>
    /// Opens the buff info popup on the player's buffs.
    /// </summary>
    public class BuffInfoPopup : IHandler
    {
        public BuffInfoPopup()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            global::NGameProcess.NField.NFunction.BuffInfoPopup.Open();
        }
    }
}
