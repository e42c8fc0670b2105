using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 실패 팝업 컨트롤입니다.
    /// </summary>
    public class FailPopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton OkButton = null;

        #endregion
    }
}
