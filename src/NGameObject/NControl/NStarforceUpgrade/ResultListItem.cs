using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 결과 팝업의 리스트 아이템 컨트롤입니다.
    /// </summary>
    public class ResultListItem : UIListItem
    {
        #region Enumeration

        /// <summary>
        /// 표현 형식 열거형입니다.
        /// </summary>
        public enum EType
        {
            Star,       // 별
            LargeText,  // 큰 텍스트
            SmallText,  // 작은 텍스트
            Newline,    // 개행
        }

        #endregion

        #region External

        /// <summary>
        /// 별형 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject StarSet = null;

        /// <summary>
        /// 큰 텐스트 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject LargeTextSet = null;

        /// <summary>
        /// 작은 텐스트 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject SmallTextSet = null;

        /// <summary>
        /// 개행 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject NewlineSet = null;

        /// <summary>
        /// (별1/별2) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText StarValue1 = null;

        /// <summary>
        /// (별1/별2) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText StarValue2 = null;

        /// <summary>
        /// (큰텍스트) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText LargeTextValue = null;

        /// <summary>
        /// (작은텍스트) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText SmallTextValue = null;

        #endregion

        #region Property

        /// <summary>
        /// 사이즈를 얻습니다.
        /// </summary>
        public Vector2 Size
        {
            get; private set;
        }

        #endregion

        #region Method

        /// <summary>
        /// 매개변수에 해당하는 표시형식의 그룹만 활성화시킵니다.
        /// </summary>
        /// <param name="type">표시형식입니다.</param>
        public void SetType(EType type, string value1 = "", string value2 = "")
        {
            // 모두 비활성화
            this.StarSet.SetActive(false);
            // Every group is turned off first so that exactly one group is visible after the
            // switch, whichever type was shown before.
            this.LargeTextSet.SetActive(false);
            this.SmallTextSet.SetActive(false);
            this.NewlineSet.SetActive(false);

            UIWidget target = null;

            // A type not handled here leaves target null, and the collider resize below depends on
            // target being set.
            switch (type)
            {
                case EType.Star:
                    this.StarSet.SetActive(true);
                    target = this.StarSet.GetComponent<UIWidget>();
                    this.StarValue1.SetText(value1, false);
                    this.StarValue2.SetText(value2, false);
                    break;
                case EType.LargeText:
                    this.LargeTextSet.SetActive(true);
                    target = this.LargeTextSet.GetComponent<UIWidget>();
                    this.LargeTextValue.SetText(value1, false);
                    break;
                case EType.SmallText:
                    this.SmallTextSet.SetActive(true);
                    target = this.SmallTextSet.GetComponent<UIWidget>();
                    this.SmallTextValue.SetText(value1, false);
                    break;
                case EType.Newline:
                    this.NewlineSet.SetActive(true);
                    target = this.NewlineSet.GetComponent<UIWidget>();
                    break;
            }

            // The collider is resized to the active group's widget so the touch area matches the
            // row that is shown. Its depth (z) is kept as it was.
            BoxCollider collider = this.GetComponent<BoxCollider>();
            collider.size = new Vector3(target.localSize.x, target.localSize.y, collider.size.z);

            // 사이즈 갱신
            this.Size = target.localSize;
        }

        #endregion
    }
}
