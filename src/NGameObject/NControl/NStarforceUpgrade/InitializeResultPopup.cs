using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 초기화 결과 팝업 컨트롤입니다.
    /// </summary>
    public class InitializeResultPopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton OkButton = null;

        /// <summary>
        /// 비주얼셋을 얻거나 설정합니다.
        /// </summary>
        public GameObject VisibleSet = null;

        #endregion
    }
}
