using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NResetPopup
{
    /// <summary>
    /// 확인/취소 팝업
    /// </summary>
    public class Confirm : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Confirm()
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
            // 리셋 비용 소지여부 확인
            bool isResetCondition = NFunction.Skill.IsResetConditionCash(true);
            // 리셋 불가 시 크리스탈 부족 팝업
            if (!isResetCondition)
            {
                // The request is not sent when the cost cannot be paid.
                CristalNotEnoughPopup.Open(CristalNotEnoughPopup.OpenType.Skill_SP, true);
                return;
            }

            // 서버에 리셋 요청
            Logic.NPerform.NGame.NSkill.QA_Reset.Send();
        }

        #endregion
    }
}
