/*
 * The first press enables the quest panel and disables the party panel. A press while the quest
 * panel is already active opens the quest menu instead, with a null argument.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestPanel
{
    public class Toggle : NBase.NObject.IHandler
    {
        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NFunction.NUI.NMainInterface.QuestPanel.IsActivePanel();
            if (false == isActive)
            {
                NFunction.NUI.NMainInterface.QuestPanel.Enable(true);
                NFunction.NUI.NMainInterface.PartyPanel.Disable();
            }
            else
            {
                NFunction.QuestMenu.Open(null);
            }
        }
    }
}
