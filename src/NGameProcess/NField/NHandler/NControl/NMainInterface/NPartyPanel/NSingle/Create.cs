/*
 * Creates a single-player party on release through the party function. Down, long press and hover
 * do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle
{
    public class Create : NBase.NObject.IHandler
    {
        public Create() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
			NGameProcess.NField.NFunction.Party.MakeSingleParty();
		}
    }
}
