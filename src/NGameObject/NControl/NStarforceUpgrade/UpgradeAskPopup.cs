using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 실행 요청 팝업 컨트롤입니다.
    /// </summary>
    public class UpgradeAskPopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton ConfirmButton = null;

        /// <summary>
        /// 취소 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton CancelButton = null;

        /// <summary>
        /// 메소 사용 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText MethoText = null;

        /// <summary>
        /// 스크롤 사용 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText ScrollText = null;

        /// <summary>
        /// 선택된 강화 옵션 정보 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText ChoosedOptions = null;

        #endregion
    }
}
