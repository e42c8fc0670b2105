/*
 * Moves the main interface hot time panel forward one page on release, starting from the page the
 * field's panel reports as current.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NHotTimePanel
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
            NGameObject.NControl.NMainInterface.HotTimePanel panel = field.MainInterface.Control.HotTimePanel;

            // The current page plus one, so page 2 becomes 3; this handler checks no upper bound.
            int page = panel.CurrentPage + 1;
            NGameProcess.NField.NFunction.NUI.NMainInterface.HotTimePanel.UpdatePage(page);
        }
    }
}
