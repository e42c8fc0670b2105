/*
 * Switches to the net pyramid panel on release. If it is already active nothing happens; otherwise
 * it is enabled and the party panel is disabled.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NNetPyramidPanel
{
    public class Toggle : NBase.NObject.IHandler
    {
        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NFunction.NUI.NMainInterface.NetPyramidPanel.IsActivePanel();
            if (isActive) return;

            NFunction.NUI.NMainInterface.NetPyramidPanel.Enable();
            NFunction.NUI.NMainInterface.PartyPanel.Disable();
        }
    }
}
