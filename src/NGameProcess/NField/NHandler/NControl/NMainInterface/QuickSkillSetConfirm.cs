/*
 * On release this closes the quick skill set display and then opens the skill screen, in that
 * order.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class QuickSkillSetConfirm : NBase.NObject.IHandler
    {
        public QuickSkillSetConfirm() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            var rField = NGameObject.NObject.Static.Instance.Field;
            var rDisplay = rField.MainInterface.Control.QuickSkillSet;

            NGameProcess.NField.NFunction.NUI.MainInterface.CloseQuickSkillset();
            NGameProcess.NField.NFunction.Skill.Open();
        }
    }
}
