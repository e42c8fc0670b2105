using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 검토 팝업의 리스트 아이템 컨트롤입니다.
    /// </summary>
    public class ReviewListItem : UIListItem
    {
        #region Enumeration

        /// <summary>
        /// 표현 형식 열거형입니다.
        /// </summary>
        public enum EType
        {
            /// <summary>
            /// The inline notes give the star-count rule for each row type and how many values each
            /// type displays.
            /// </summary>
            StarMax,    // (별1/별2) 기준별 개수는 최대별 개수와 동일
            DescMax,    // 설명문구 (최대 도달)   
            StarNext,   // (별1/별2) 기준별 개수=최대별 개수-1
            SingleText, // 완충 구간 알림 (출력시 값 1)
            DoubleText, // 완충 구간 알림 (출력시 값 2)
            DoubleText2,// 완충 구간 알림 2Line (출력시 현재값/사용값)
            Newline2,   // 개행
            Newline4,   // 완충구간 개행
        }

        #endregion

        #region External

        /// <summary>
        /// (별1/별2) 최대 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject StarMaxSet = null;

        /// <summary>
        /// 설명문구 최대 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject DescMaxSet = null;

        /// <summary>
        /// (별1/별2)이전 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject StarNextSet = null;

        /// <summary>
        /// 완충구간 알림 싱글형 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject SingleTextSet = null;

        /// <summary>
        /// 완충구간 알림 더블형 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject DoubleTextSet = null;

        /// <summary>
        /// 완충구간 알림 더블형2 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject DoubleTextSet2 = null;

        /// <summary>
        /// 개행 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject Newline2Set = null;

        /// <summary>
        /// 완충구간 개행 그룹 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject Newline4Set = null;

        /// <summary>
        /// (별1/별2) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText StarMaxValue = null;

        /// <summary>
        /// (별1/별2) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText StarNextValue1 = null;

        /// <summary>
        /// (별1/별2) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText StarNextValue2 = null;

        /// <summary>
        /// (완충) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText SingleTextValue = null;

        /// <summary>
        /// (완충) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText DoubleTextValue1 = null;

        /// <summary>
        /// (완충) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText DoubleTextValue2 = null;

        /// <summary>
        /// (완충) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText DoubleText2Value1 = null;

        /// <summary>
        /// (완충) 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText DoubleText2Value2 = null;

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
            this.StarMaxSet.SetActive(false);
            // All eight groups are hidden first so that only the group for the requested type
            // stays visible.
            this.DescMaxSet.SetActive(false);
            this.StarNextSet.SetActive(false);
            this.SingleTextSet.SetActive(false);
            this.DoubleTextSet.SetActive(false);
            this.DoubleTextSet2.SetActive(false);
            this.Newline2Set.SetActive(false);
            this.Newline4Set.SetActive(false);

            UIWidget target = null;

            // Types that show no values (DescMax, Newline2, Newline4) ignore value1 and value2.
            // StarMax uses only value1.
            switch (type)
            {
                case EType.StarMax:
                    this.StarMaxSet.SetActive(true);
                    target = this.StarMaxSet.GetComponent<UIWidget>();
                    this.StarMaxValue.SetText(value1, false);
                    break;
                case EType.DescMax:
                    this.DescMaxSet.SetActive(true);
                    target = this.DescMaxSet.GetComponent<UIWidget>();
                    break;
                case EType.StarNext:
                    this.StarNextSet.SetActive(true);
                    target = this.StarNextSet.GetComponent<UIWidget>();
                    this.StarNextValue1.SetText(value1, false);
                    this.StarNextValue2.SetText(value2, false);
                    break;
                case EType.SingleText:
                    this.SingleTextSet.SetActive(true);
                    target = this.SingleTextSet.GetComponent<UIWidget>();
                    this.SingleTextValue.SetText(value1, false);
                    break;
                case EType.DoubleText:
                    this.DoubleTextSet.SetActive(true);
                    target = this.DoubleTextSet.GetComponent<UIWidget>();
                    this.DoubleTextValue1.SetText(value1, false);
                    this.DoubleTextValue2.SetText(value2, false);
                    break;
                case EType.DoubleText2:
                    this.DoubleTextSet2.SetActive(true);
                    target = this.DoubleTextSet2.GetComponent<UIWidget>();
                    this.DoubleText2Value1.SetText(value1, false);
                    this.DoubleText2Value2.SetText(value2, false);
                    break;
                case EType.Newline2:
                    this.Newline2Set.SetActive(true);
                    target = this.Newline2Set.GetComponent<UIWidget>();
                    break;
                case EType.Newline4:
                    this.Newline4Set.SetActive(true);
                    target = this.Newline4Set.GetComponent<UIWidget>();
                    break;
            }

            // The collider follows the active group's widget size, so the touch area matches the
            // visible row. Its depth (z) is left unchanged.
            BoxCollider collider = this.GetComponent<BoxCollider>();
            collider.size = new Vector3(target.localSize.x, target.localSize.y, collider.size.z);

            // 사이즈 갱신
            this.Size = target.localSize;
        }

        /// <summary>
        /// (완충)상수 정렬 매개변수 추가.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value1"></param>
        /// <param name="align1"></param>
        /// <param name="value2"></param>
        /// <param name="align2"></param>
        public void SetType2(EType type, string value1 = "", UIWidget.Pivot align1 = UIWidget.Pivot.Center, string value2 = "", UIWidget.Pivot align2 = UIWidget.Pivot.Center)
        {
            // 모두 비활성화
            this.StarMaxSet.SetActive(false);
            // All groups are reset first, exactly as in SetType, so a reused row never shows two
            // groups at once.
            this.DescMaxSet.SetActive(false);
            this.StarNextSet.SetActive(false);
            this.SingleTextSet.SetActive(false);
            this.DoubleTextSet.SetActive(false);
            this.DoubleTextSet2.SetActive(false);
            this.Newline2Set.SetActive(false);
            this.Newline4Set.SetActive(false);

            UIWidget target = null;

            switch (type)
            {
                case EType.StarMax:
                    this.StarMaxSet.SetActive(true);
                    target = this.StarMaxSet.GetComponent<UIWidget>();
                    this.StarMaxValue.SetText(value1, false);
                    // The pivot is set only on labels that this type displays. Labels belonging to
                    // the other groups keep whatever pivot they had before.
                    this.StarMaxValue.Label.pivot = align1;
                    break;
                case EType.DescMax:
                    this.DescMaxSet.SetActive(true);
                    target = this.DescMaxSet.GetComponent<UIWidget>();
                    break;
                case EType.StarNext:
                    this.StarNextSet.SetActive(true);
                    target = this.StarNextSet.GetComponent<UIWidget>();
                    this.StarNextValue1.SetText(value1, false);
                    this.StarNextValue2.SetText(value2, false);
                    // The first and second values take their own pivots, for example align1 Right
                    // and align2 Left to line the two values up around a separator.
                    this.StarNextValue1.Label.pivot = align1;
                    this.StarNextValue2.Label.pivot = align2;
                    break;
                case EType.SingleText:
                    this.SingleTextSet.SetActive(true);
                    target = this.SingleTextSet.GetComponent<UIWidget>();
                    this.SingleTextValue.SetText(value1, false);
                    this.SingleTextValue.Label.pivot = align1;
                    break;
                case EType.DoubleText:
                    this.DoubleTextSet.SetActive(true);
                    target = this.DoubleTextSet.GetComponent<UIWidget>();
                    this.DoubleTextValue1.SetText(value1, false);
                    this.DoubleTextValue2.SetText(value2, false);
                    this.DoubleTextValue1.Label.pivot = align1;
                    this.DoubleTextValue2.Label.pivot = align2;
                    break;
                // DoubleText2 is the two-line variant, with the current value in value1 and the
                // value used in value2. Each value takes its own pivot.
                case EType.DoubleText2:
                    this.DoubleTextSet2.SetActive(true);
                    target = this.DoubleTextSet2.GetComponent<UIWidget>();
                    this.DoubleText2Value1.SetText(value1, false);
                    this.DoubleText2Value2.SetText(value2, false);
                    this.DoubleText2Value1.Label.pivot = align1;
                    this.DoubleText2Value2.Label.pivot = align2;
                    break;
                // Newline rows carry no text, so both values and both aligns are ignored.
                case EType.Newline2:
                    this.Newline2Set.SetActive(true);
                    target = this.Newline2Set.GetComponent<UIWidget>();
                    break;
                case EType.Newline4:
                    this.Newline4Set.SetActive(true);
                    target = this.Newline4Set.GetComponent<UIWidget>();
                    break;
            }

            // The collider and Size are sized to the active group's widget, the same as in
            // SetType.
            BoxCollider collider = this.GetComponent<BoxCollider>();
            collider.size = new Vector3(target.localSize.x, target.localSize.y, collider.size.z);

            // 사이즈 갱신
            this.Size = target.localSize;
        }

        #endregion
    }
}
