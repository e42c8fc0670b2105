/*
 * Turns off automatic party recruiting on release by passing false to the party function; the
 * named constant only labels that boolean.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NParty
{
    public class CancelAutoMatch : NBase.NObject.IHandler
    {
        public CancelAutoMatch() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {            
            const bool mode = false;

            NGameProcess.NField.NFunction.Party.AutomaticRecruit(mode);
        }
    }
}
