using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 선택 팝업 컨트롤입니다.
    /// </summary>
    public class SelectPopup : MonoBehaviour
    {
        #region Enumeration

        /// <summary>
        /// 탭 열거형입니다.
        /// </summary>
        public enum ETab
        {
            Suit,       // 슈트
            BagEquip,   // 가방 장비

            /// <summary>
            /// __MAX__ is the tab count and is not a real tab. It must stay last so that its value
            /// equals the number of tabs.
            /// </summary>
            __MAX__
        }

        #endregion

        #region External

        /// <summary>
        /// 닫기 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton CloseButton = null;

        /// <summary>
        /// 탭을 얻거나 설정합니다.
        /// </summary>
        public CUITab Tab = null;

        /// <summary>
        /// 아이템리스트 목록을 얻거나 설정합니다.
        /// </summary>
        public CUIListNew ItemList = null;

        #endregion
    }
}
