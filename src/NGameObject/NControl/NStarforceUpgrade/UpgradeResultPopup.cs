using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 결과 팝업 컨트롤입니다.
    /// </summary>
    public class UpgradeResultPopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton OkButton = null;

        /// <summary>
        /// 아이템 아이콘(좌측) 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemIconLeft = null;

        /// <summary>
        /// 아이템 아이콘(우측) 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemIconRight = null;

        /// <summary>
        /// 장비 맥스 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite MaxIcon = null;

        /// <summary>
        /// 장비 파괴 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite DestroyedIcon = null;

        /// <summary>
        /// 리스트를 얻거나 설정합니다.
        /// </summary>
        public CUIListNew ResultList = null;

        /// <summary>
        /// 일반성공에 대한 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim NormalEffect = null;

        /// <summary>
        /// 장비 파괴에 대한 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim DestroyEffect = null;

        /// <summary>
        /// 실패에 대한 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim FailEffect = null;

        /// <summary>
        /// 타이틀 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText Title = null;

        /// <summary>
        /// 설명 텍스트1을 얻거나 설정합니다.
        /// </summary>
        public CUIText Desc1 = null;

        /// <summary>
        /// 설명 텍스트2을 얻거나 설정합니다.
        /// </summary>
        public CUIText Desc2 = null;

        /// <summary>
        /// 비주얼셋을 얻거나 설정합니다.
        /// </summary>
        public GameObject VisibleSet = null;

        /// <summary>
        /// 강화실행 연출과 인터페이스 팝업에 페이드를 희미하게 주는 용도의 페이더 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject Fader = null;

        #endregion

        #region Property
        /// <summary>
        /// A non-null context means a result is waiting to be shown. Update builds the popup from
        /// it once the upgrade effect has finished.
        /// </summary>
        public Context context { get; set; }
        #endregion

        #region Method

        /// <summary>
        /// 초기화합니다.
        /// </summary>
        public void Initialize()
        {
            // Clearing context and hiding the visible set together stops Update from rebuilding an
            // old result.
            this.context = null;
            this.VisibleSet.SetActive(false);
            this.Fader.GetComponent<UISprite>().enabled = false;
        }

        /// <summary>
        /// Update runs every frame but builds the result only once. After the visible set is
        /// active, the early return below skips all further work.
        /// </summary>
        public void Update()
        {
            if (this.VisibleSet.activeInHierarchy == true)
                return;

            if (this.context == null)
                return;

            var field = NGameObject.NObject.Static.Instance.Field;

            // 이펙트가 종료 되었는가?            
            if (NGameProcess.NField.NFunction.StarforceUpgrade.Control.UpgradeTab.Effect.IsFinished == false)
                return;

            // visible set 활성화
            this.VisibleSet.SetActive(true);
            // The fader is shown together with the result so the screen behind it is dimmed only
            // while the result is visible.
            this.Fader.GetComponent<UISprite>().enabled = true;

            // The item and the previous upgrade table entry are passed through so the popup can
            // compare the item's state before and after the upgrade.
            NGameProcess.NField.NFunction.StarforceUpgrade.BuildUpgradeResultPopup(this.context.item, this.context.prevDefaultFlyweight);

        }

        #endregion

        #region Inner Class

        /// <summary>
        /// 팝업 유지를 위해 파라미터를 상태값으로 저장합니다.
        /// </summary>
        public class Context
        {

            public Logic.NFeature.Item item;
            public Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight prevDefaultFlyweight;
            public Context(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight prevDefaultFlyweight)
            {
                this.item = item;
                this.prevDefaultFlyweight = prevDefaultFlyweight;
            }
        }
        #endregion
    }
}
