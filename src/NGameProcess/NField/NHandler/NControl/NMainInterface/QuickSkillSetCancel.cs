/*
 * Closes the quick skill set display on release and opens nothing else. The confirm handler, by
 * contrast, also opens the skill screen.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class QuickSkillSetCancel : NBase.NObject.IHandler
    {
        public QuickSkillSetCancel() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            var rField = NGameObject.NObject.Static.Instance.Field;
            var rDisplay = rField.MainInterface.Control.QuickSkillSet;

            NGameProcess.NField.NFunction.NUI.MainInterface.CloseQuickSkillset();
        }
    }
}
