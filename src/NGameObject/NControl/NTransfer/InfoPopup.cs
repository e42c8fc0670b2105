using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NTransfer
{
    /// <summary>
    /// 텔레포트 기능 중 정보 팝업.
    /// </summary>
    public class InfoPopup : MonoBehaviour
    {
        /// <summary>
        /// 목적지 : 텍스트.
        /// </summary>
        public CUIText ToPlace;

        /// <summary>
        /// 필요 비용 : 아이콘.
        /// </summary>
        public CUISprite CostIcon;

        /// <summary>
        /// 필요 비용 : 텍스트.
        /// </summary>
        public CUIText Cost;

        /// <summary>
        /// 레벨 제한 : 텍스트.
        /// </summary>
        public CUIText Level;

        /// <summary>
        /// 텔레포트 취소버튼.
        /// </summary>
        public CUIButton CancelButton;

        /// <summary>
        /// 텔레포트 확인버튼.
        /// </summary>
        public CUIButton ConfirmButton;

        /// <summary>
        /// 닫기버튼.
        /// </summary>
        public CUIButton CloseButton;
    }
}
