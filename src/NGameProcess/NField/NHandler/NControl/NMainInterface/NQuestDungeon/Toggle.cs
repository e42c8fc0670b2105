/*
 * Switches to the quest dungeon panel on release. An already active panel is left alone; otherwise
 * it is enabled and the party panel is disabled.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestDungeon
{
    public class Toggle : NBase.NObject.IHandler
    {
        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NFunction.NUI.NMainInterface.QuestDungeonPanel.IsActivePanel();
            if (isActive) return;

            NFunction.NUI.NMainInterface.QuestDungeonPanel.Enable();
            NFunction.NUI.NMainInterface.PartyPanel.Disable();
        }
    }
}
