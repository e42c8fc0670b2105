/*
 * Holds item name, price and confirm/cancel widgets. In Update it keeps Price and CurrentMetho in
 * step with one hot-time entry: when the entry appears, the discounted price is computed once from
 * originMetho, and when it goes away, originMetho is restored.
 */
using UIBase.NComponent;


namespace NGameObject.NControl
{
    public class ItemPopupPotentialValuationPopup : IControl
    {
        #region fields

        public CUIText ItemName;
        public CUIText Price;
        public CUIButton Btn_Confirm;
        public CUIButton Btn_Cancel;
        public UnityEngine.GameObject HotTimeTag;
        #endregion

        #region life cycle methods
        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Cancel);
        }
        #endregion

        /// <summary>
        /// Private key into Logic.Static.HotTime.ValueTree, distinct from the key the re-valuation
        /// popup watches.
        /// </summary>
        [UnityEngine.HideInInspector]
        private int hottimeType = 4005;
        [UnityEngine.HideInInspector]
        public int originMetho;

        [UnityEngine.HideInInspector]
        public int HottimeMetho;

        [UnityEngine.HideInInspector]
        public int CurrentMetho;


        public void Update()
        {
            //Hot Time Show
            if (Logic.Static.HotTime.ValueTree.ContainsKey(hottimeType))
            {
                // The tag's active state guards this branch, so the discount is worked out once
                // per appearance of the entry; originMetho must be set before then.
                if (!HotTimeTag.activeSelf)
                {
                    var hotTime = Logic.Static.HotTime.ValueTree[hottimeType];

                    HotTimeTag.SetActive(true);

                    var percent = new Swift.Infra.Basis.Percent(hotTime.value);

                    HottimeMetho = originMetho - (originMetho * percent);

                    string origin = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)originMetho);
                    string hottime = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)HottimeMetho);

                    Price.SetText("[777777][s]" + origin + "[/s][-] " + hottime);

                    CurrentMetho = HottimeMetho;
                }
            }
            else
            {
                //비용 표시 유지 (다른 말 팝업에 갔다오면 감 ㅡㅡ;)
                if (HotTimeTag.activeSelf)
                {
                    HotTimeTag.SetActive(false);
                    // Restores the undiscounted amount by passing the int straight to SetText,
                    // without the FormatMoneyType formatting used in the discounted text.
                    Price.SetText(originMetho);

                    CurrentMetho = originMetho;
                }
            }
        }
    }
}
