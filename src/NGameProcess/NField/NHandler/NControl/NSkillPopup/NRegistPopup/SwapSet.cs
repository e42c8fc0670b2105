/*
 * Handles the skill-set swap button. On release it first lets Skill.SwapButtonChange update the
 * main interface. It then flips the registration container of the user's active skill set between
 * TypeA and TypeB on the skill menu control. Only active sets 0, 1 and 2 have a case; for any
 * other value, nothing changes after the swap call.
 */
namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NRegistPopup
{
    /// <summary>
    /// SWAP
    /// </summary>
    public class SwapSet : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public SwapSet()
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
            // 스킬 메뉴
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Skill control = field.SkillMenu.Control;

            // 스왑버튼을 눌렀을때 메인인터페이스에 세팅
            NFunction.Skill.SwapButtonChange();

            // The active set is read after SwapButtonChange has run, so any change that call makes
            // to the quick-slot state decides which set's container is toggled.
            switch (Logic.Static.Entity.User.QuickSlot.ActiveSkillSet)
            {
            case 0:
            {
                // Each set keeps its own container type: TypeA becomes TypeB, TypeB becomes TypeA,
                // and any other value is left as it is. For example, with set 1 active and
                // SkillSet1 on TypeB, SetRegistContainer(1, TypeA) is called.
                if (control.SkillSet0_ContainerType == NGameObject.NControl.Skill.ERegistContainer.TypeA)
                {
                    control.SetRegistContainer(0, NGameObject.NControl.Skill.ERegistContainer.TypeB);
                }
                else if (control.SkillSet0_ContainerType == NGameObject.NControl.Skill.ERegistContainer.TypeB)
                {
                    control.SetRegistContainer(0, NGameObject.NControl.Skill.ERegistContainer.TypeA);
                }
                break;
            }
            case 1:
            {
                if (control.SkillSet1_ContainerType == NGameObject.NControl.Skill.ERegistContainer.TypeA)
                {
                    control.SetRegistContainer(1, NGameObject.NControl.Skill.ERegistContainer.TypeB);
                }
                else if (control.SkillSet1_ContainerType == NGameObject.NControl.Skill.ERegistContainer.TypeB)
                {
                    control.SetRegistContainer(1, NGameObject.NControl.Skill.ERegistContainer.TypeA);
                }
                break;
            }
            case 2:
            {
                if (control.SkillSet2_ContainerType == NGameObject.NControl.Skill.ERegistContainer.TypeA)
                {
                    control.SetRegistContainer(2, NGameObject.NControl.Skill.ERegistContainer.TypeB);
                }
                else if (control.SkillSet2_ContainerType == NGameObject.NControl.Skill.ERegistContainer.TypeB)
                {
                    control.SetRegistContainer(2, NGameObject.NControl.Skill.ERegistContainer.TypeA);
                }
                break;
            }
            }
        }

        #endregion
    }
}
