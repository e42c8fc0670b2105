/*
 * Holds the toad hammer item selection view: a close button, the list of selectable items, and a
 * text for when that list has no items.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;
using UIBase.NObject;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer
{
    /// <summary>
    /// 強化画面トードハンマーアイテム選択画面
    /// </summary>
    public class UpgradeToadHammerItemSelect : IControl
    {
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        public CUIButton CloseButton;

        /// <summary>
        /// 選択可能なアイテム一覧
        /// </summary>
        public CUIListNew List;

        /// <summary>
        /// 選択可能なアイテムがない場合の説明
        /// </summary>
        public CUIText DescEmpty;

        /// <summary>
        /// 戻るボタン設定
        /// </summary>
        public override void SetBackButton()
        {
            // Overrides the IControl hook to push CloseButton onto StackBackButton as this view's
            // back button.
            StackBackButton.Push(this.CloseButton);
        }
    }
}
