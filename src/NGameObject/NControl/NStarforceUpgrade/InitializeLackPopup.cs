using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 초기화 실패 팝업 컨트롤입니다.
    /// </summary>
    public class InitializeLackPopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton OkButton = null;

        /// <summary>
        /// 설명 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText DescText = null;

        #endregion
    }
}
