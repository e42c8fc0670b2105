/*
 * Holds the transmission upgrade result popup: an OK button and two item icons, named From and To,
 * for the item before and after.
 */
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;
using NBase.NObject;
using NBase;
using UIBase.NObject;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NTransmission
{
    /// <summary>
    /// 強化実行結果ポップアップ
    /// </summary>
    public class UpgradeTransmissionResultPopup : IControl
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
            // The OK button, the only button here, is pushed onto StackBackButton as this popup's
            // back button.
            StackBackButton.Push(this.ButtonConfirm);
        }
    }
}
