/*
 * On release this only shows the buff deck message for a skill that is not learned. No skill is
 * used, and the other inputs do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class UseQuickBuffDummy : NBase.NObject.IHandler
    {
        public UseQuickBuffDummy() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("BuffDeck_NotLearnSkill");
        }
    }
}
