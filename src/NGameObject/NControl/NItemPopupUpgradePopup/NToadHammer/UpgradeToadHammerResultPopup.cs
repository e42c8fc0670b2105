using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;
using UIBase.NObject;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer
{
    /// <summary>
    /// 強化実行結果ポップアップ
    /// </summary>
    public class UpgradeToadHammerResultPopup : IControl
    {

        /// <summary>
        /// OKボタン
        /// </summary>
        public CUIButton ButtonConfirm;

        /// <summary>
        /// From
        /// </summary>
        public CUIItemIcon IconFrom;

        /// <summary>
        /// To
        /// </summary>
        public CUIItemIcon IconTo;

        /// <summary>
        /// 戻るボタン設定
        /// </summary>
        public override void SetBackButton()
        {
            // The result popup has no cancel, so back acts as OK and closing follows the same path
            // as confirming.
            StackBackButton.Push(this.ButtonConfirm);
        }
    }
}
