using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;
using UIBase.NObject;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NTransmission
{
    /// <summary>
    /// 強化画面忍御術アイテム選択画面
    /// </summary>
    public class UpgradeTransmissionItemSelect : IControl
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
            // 戻るボタンスタックを設定
            StackBackButton.Push(this.CloseButton);
        }
    }
}
