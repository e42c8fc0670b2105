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
        public NSkillPopup.ResetPopup ResetPopup;

        /// <summary>
        /// The skill the popup registers on the quick slots.
        /// </summary>
        new public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Flyweight { get; set; }

        public override void SetBackButton()
        {
            StackBackButton.Push(RegistPopup.BtnClose);
        }
    }
}
