/*
 * Enables the mini dungeon panel on release only when it is not already active. A press while it
 * is active does nothing, so this button never hides the panel.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NMiniDungeonPanel
{
    public class Toggle : NBase.NObject.IHandler
    {
        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NFunction.NUI.NMainInterface.MiniDungeonPanel.IsActivePanel();
            if (false == isActive)
                NFunction.NUI.NMainInterface.MiniDungeonPanel.Enable();
        }
    }
}
