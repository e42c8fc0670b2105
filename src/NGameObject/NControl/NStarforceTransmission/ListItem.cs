namespace NGameObject.NControl.NStarforceTransmission
{
    /// <summary>
    /// 아이템 선택 팝업의 리스트 아이템 컨트롤입니다.
    /// </summary>
    public class ListItem : UIBase.NObject.NList.UIListItem
    {
        #region External

        /// <summary>
        /// 이름 텍스트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIText ItemName = null;

        /// <summary>
        /// 강화수치 텍스트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIText ItemUpgrade = null;

        /// <summary>
        /// 아이콘 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUISprite Icon = null;

        /// <summary>
        /// 등급 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUISprite ItemGrade = null;

        /// <summary>
        /// 잠재 아이콘 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUISprite ItemPotential = null;

        /// <summary>
        /// 선택 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton ButtonSelect = null;

        /// <summary>
        /// 상세 정보 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton ButtonItemInfo = null;

        /// <summary>
        /// 강화수치 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public UnityEngine.GameObject Upgrade = null;

        /// <summary>
        /// 장착여부 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public UnityEngine.GameObject IsEquiped = null;

        /// <summary>
        /// 로직 아이템 인스턴스를 얻거나 설정합니다.
        /// </summary>
        [UnityEngine.HideInInspector]
        public Logic.NFeature.Item LogicItem = null;

        #endregion
    }
}
