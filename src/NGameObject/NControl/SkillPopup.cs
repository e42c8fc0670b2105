namespace NGameObject.NControl
{
    /// <summary>
    /// Skill popup; its regist popup places skills on the quick slots.
    /// </summary>
    public class SkillPopup : IControl
    {
        /// <summary>
        /// Why the popup was opened; ItemReset: a skill reset item was used.
        /// </summary>
        public enum EType
        {
            ItemReset,
        }

        public NSkillPopup.RegistPopup RegistPopup;

        public override void SetBackButton()
        {
            StackBackButton.Push(RegistPopup.BtnClose);
        }
    }
}
