/*
 * Holds the skill icon and popup type for a skill popup, and exposes the attached control cast to
 * the skill popup type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using Logic.NFeature.NAgent;
    using NGameObject.NControl;

    public class SkillPopup : AObjectControl
    {
        new public NGameObject.NControl.SkillPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.SkillPopup; }
        }

        public NGameObject.NControl.NSkill.SkillIcon icon;
        public NGameObject.NControl.SkillPopup.EType Type { get; set; }	

    }
}
