using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 초기화 요청 팝업 컨트롤입니다.
    /// </summary>
    public class InitializeAskPopup : MonoBehaviour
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
        /// 강화 아이템명 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText ItemName = null;

        #endregion
    }
}
