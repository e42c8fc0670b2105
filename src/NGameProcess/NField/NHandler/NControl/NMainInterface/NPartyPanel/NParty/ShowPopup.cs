/*
 * Opens the party popup on release. The single-player Join handler and the party panel toggle call
 * the same function.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NParty
{
    public class ShowPopup : NBase.NObject.IHandler
    {
        public ShowPopup() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
			NGameProcess.NField.NFunction.Party.PartyPopupCreate();
        }
    }
}
