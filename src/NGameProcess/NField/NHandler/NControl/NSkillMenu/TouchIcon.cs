/*
 * On release, hands the icon given at construction to NFunction.Skill.FocusIcon, while press, long
 * press and hover do nothing.
 */
using NBase;
using NGameObject.NControl.NSkill;
using NObject = NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NSkillMenu
{
    public class TouchIcon : NObject.IHandler
    {
        /// <summary>
        /// Set only in the constructor, and each OnUp passes it on.
        /// </summary>
        SkillIcon icon;

        public TouchIcon(SkillIcon icon)
        {
            this.icon = icon;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NFunction.Skill.FocusIcon(icon);
        }
    }
}
