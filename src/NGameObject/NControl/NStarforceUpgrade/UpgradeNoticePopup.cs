using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화실행이 최초 시작되는 경우 팝업 컨트롤입니다.
    /// </summary>
    public class UpgradeNoticePopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton OkButton = null;

        /// <summary>
        /// 제목 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText Title = null;

        /// <summary>
        /// 제목 텍스트(2라인)를 얻거나 설정합니다.
        /// </summary>
        public CUITextDouble TitleDouble = null;

        /// <summary>
        /// 설명 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText Desc = null;

        #endregion
    }
}
