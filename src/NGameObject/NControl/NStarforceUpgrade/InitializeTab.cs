using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 초기화 탭 컨트롤입니다.
    /// </summary>
    public class InitializeTab : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 초기화 가능 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton InitializeEnableButton = null;

        /// <summary>
        /// 초기화 불가능 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton InitializeDisableButton = null;

        /// <summary>
        /// 아이템 선택버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton SelectButton = null;

        /// <summary>
        /// 아이템 명 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText ItemName = null;

        /// <summary>
        /// 메소구간 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText NeedMethoText = null;

        /// <summary>
        /// 스크롤 비용 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText NeedScrollText = null;

        /// <summary>
        /// 아이템 아이콘 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemIcon = null;

        /// <summary>
        /// 아이템 아이콘 오브젝트의 랜더링 순서를 얻거나 설정합니다.
        /// </summary>
        public UISprite RenderQueueObject = null;

        /// <summary>
        /// 이펙트 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public CUIPackedSprite Effect = null;

        /// <summary>
        /// 빈 컨트롤 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject EmptySet = null;

        /// <summary>
        /// 강화 대상 아이템 컨트롤 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject EquipSet = null;

        #endregion
    }
}
