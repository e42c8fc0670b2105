/*
 * Handles the party panel button. The first press makes the party panel the visible one; later
 * presses open the party popup only while a join is in progress.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel
{
    public class Toggle : NBase.NObject.IHandler
    {
        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NFunction.NUI.NMainInterface.PartyPanel.IsActivePanel();
            if (false == isActive)
            {
				// Enabling the party panel disables the quest, mini dungeon and net pyramid
				// panels, so only one of these panels shows at a time.
				NGameProcess.NField.NFunction.NUI.NMainInterface.PartyPanel.Enable(true);
                NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.Disable();
				NGameProcess.NField.NFunction.NUI.NMainInterface.MiniDungeonPanel.Disable();
                NGameProcess.NField.NFunction.NUI.NMainInterface.NetPyramidPanel.Disable();
            }
            else
            {
                // When the panel is already active and the user is not joining, the press is
                // ignored.
                bool isJoining = NFunction.NUI.NMainInterface.PartyPanel.IsJoining();
                if (false == isJoining)
                    return;

                NGameProcess.NField.NFunction.Party.PartyPopupCreate();
            }
        }
    }
}
