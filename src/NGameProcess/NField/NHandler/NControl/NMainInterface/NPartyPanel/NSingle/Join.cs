/*
 * On release this opens the party popup, the same call the party ShowPopup handler makes, instead
 * of joining directly.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle
{
    public class Join : NBase.NObject.IHandler
    {
        public Join() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
			NGameProcess.NField.NFunction.Party.PartyPopupCreate();
        }
    }
}
