using UIBase.NComponent;
using UnityEngine;


namespace NGameObject.NControl.NTutorialUI
{
    /// <summary>
    /// 미리보기 팝업.
    /// </summary>
    public class PreviewPopup : MonoBehaviour
    {
        /// <summary>
        /// 미리보기 대상 부착 지점.
        /// </summary>
        public GameObject AttachPoint;

        /// <summary>
        /// 제목 텍스트.
        /// </summary>
        public CUIText TitleText;

        /// <summary>
        /// 설명 텍스트.
        /// </summary>
        public CUIText DescText;
    }
}
