using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 실행 팝업 옵션 항목 컨트롤입니다.
    /// </summary>
    public class UpgradeOptionItem : MonoBehaviour
    {
        #region Enumeration

        /// <summary>
        /// 옵션 타입을 정의하는 매크로입니다.
        /// </summary>
        public enum EType
        {
            /// <summary>
            /// Unity stores this enum in the Inspector by its index, so reordering or inserting
            /// members changes the option each existing item is set to.
            /// </summary>
            StarCatch,  // 확률업
            LuckyDay,   // 스타캐치
            Safety,     // 세이프티 실드
            Protect,    // 보호의 마법
        }

        #endregion

        #region External

        /// <summary>
        /// 타입을 얻거나 설정합니다.
        /// </summary>
        public EType Type = EType.StarCatch;

        /// <summary>
        /// 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton Button = null;

        /// <summary>
        /// 아이템 아이콘을 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemIcon = null;

        /// <summary>
        /// 수량 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText Count = null;

        /// <summary>
        /// 체크 표시를 얻거나 설정합니다.
        /// </summary>
        public GameObject CheckMarker = null;

        #endregion
    }
}
