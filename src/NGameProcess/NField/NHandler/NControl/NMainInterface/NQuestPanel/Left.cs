/*
 * Steps the main interface buff panel, not the quest panel, back one page on release, starting
 * from the page the panel reports.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestPanel
{
    public class Left : NBase.NObject.IHandler
    {
        public Left() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.BuffPanel panel = field.MainInterface.Control.BuffPanel;

            // The current page minus one, so page 0 gives -1; this handler checks no lower bound.
            int page = panel.CurrentPage - 1;
            NGameProcess.NField.NFunction.NUI.NMainInterface.BuffPanel.UpdatePanel(page);
        }
    }
}
