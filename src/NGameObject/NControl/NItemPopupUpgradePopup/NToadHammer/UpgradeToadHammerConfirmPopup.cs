using UnityEngine;
using NBase.NObject;
using NBase;
using UIBase.NComponent;
using UIBase.NObject;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer
{
    /// <summary>
    /// トードハンマー強化画面確認ポップアップ
    /// </summary>
    public class UpgradeToadHammerConfirmPopup : IControl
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
            StackBackButton.Push(ButtonCancel);
        }
    }
}
