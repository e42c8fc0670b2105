using Logic.NFeature;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 선택 팝업의 리스트 아이템 컨트롤입니다.
    /// </summary>
    public class SelectPopupItem : UIListItem
    {
        #region External

        /// <summary>
        /// 선택 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton SelectButton = null;

        /// <summary>
        /// 상세정보 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton DetailInfoButton = null;

        /// <summary>
        /// 아이템 아이콘 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemIcon = null;

        /// <summary>
        /// 아이템 등급 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemGradeFrame = null;

        /// <summary>
        /// 아이템 명 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText ItemNameText = null;

        /// <summary>
        /// 비활성화 오브젝트 셋을 얻거나 설정합니다.
        /// </summary>
        public GameObject DisableSet = null;

        #endregion

        #region Property

        /// <summary>
        /// 아이템 인스턴스를 얻거나 설정합니다.
        /// </summary>
        public Item Item
        {
            // This is the item bound to this row, set when the row is filled and read again when
            // the row's buttons are handled.
            get; set;
        }

        #endregion
    }
}
