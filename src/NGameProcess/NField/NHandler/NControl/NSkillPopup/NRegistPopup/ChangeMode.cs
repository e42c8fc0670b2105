/*
 * Toggles the skill menu control between registration and unregistration mode on touch release,
 * using the Mode that control currently reports.
 */
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NRegistPopup
{
    /// <summary>
    /// 등록/해제 모드 변경
    /// </summary>
    public class ChangeMode : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public ChangeMode()
        { 
        }

        #endregion

        #region IHandler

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
            // 스킬 컨테이너
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Skill  skill = field.SkillMenu.Control;

            // Regist becomes Unregist and Unregist becomes Regist. Any other Mode value falls
            // through to default and is left unchanged, so this button only flips between the two
            // states.
            switch (skill.Mode)
            {
            case Skill.ERegistMode.Regist:
                skill.SetRegistMode(Skill.ERegistMode.Unregist);
                break;
            case Skill.ERegistMode.Unregist:
                skill.SetRegistMode(Skill.ERegistMode.Regist);
                break;
            default:
                break;
            }
        }

        #endregion
    }
}
