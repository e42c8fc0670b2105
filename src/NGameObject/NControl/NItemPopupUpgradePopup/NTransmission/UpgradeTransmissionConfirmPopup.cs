using UnityEngine;
using NBase.NObject;
using NBase;
using UIBase.NComponent;
using UIBase.NObject;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NTransmission
{
    /// <summary>
    /// 忍御術強化画面確認ポップアップ
    /// </summary>
    public class UpgradeTransmissionConfirmPopup : IControl
    {

        /// <summary>
        /// YESボタン
        /// </summary>
        public CUIButton ButtonConfirm;

        /// <summary>
        /// NOボタン
        /// </summary>
        public CUIButton ButtonCancel;


        /// <summary>
        /// 戻るボタン設定
        /// </summary>
        public override void SetBackButton()
        {
            // 戻るボタンスタックを設定
            StackBackButton.Push(this.ButtonCancel);
        }
    }
}
