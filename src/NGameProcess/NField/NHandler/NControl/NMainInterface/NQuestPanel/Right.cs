/*
 * Steps the main interface buff panel, not the quest panel, forward one page on release, starting
 * from the page the panel reports.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestPanel
{
    public class Right : NBase.NObject.IHandler
    {
        public Right() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.BuffPanel panel = field.MainInterface.Control.BuffPanel;

            // The current page plus one, so page 3 gives 4; this handler checks no upper bound.
            int page = panel.CurrentPage + 1;
            NGameProcess.NField.NFunction.NUI.NMainInterface.BuffPanel.UpdatePanel(page);
        }
    }
}
