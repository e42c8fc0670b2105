/*
 * Sets up one row of a set-item ability list in one of five forms: a part row with a name and a
 * bracketed part, a separator line, a heading label, a plain info text, or an info text followed
 * by a description button. Each form takes its colour from an enabled or disabled pair, the label
 * pair for headings and the description pair for the rest; both disabled colours have identical
 * components. No method hides anything, so parts turned on by an earlier call stay visible.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using NBase.NObject;

namespace NGameObject.NControl.NItemPopupSetItemPopup
{
    /// <summary>
    /// 能力リスト項目
    /// </summary>
    public class SetItemAbilityListItem : UIListItem
    {

        /// <summary>
        /// 説明ラベルのカラー
        /// </summary>
        private static readonly Color DESCRIPTION_ENABLE = new Color32(0x3f, 0x3f, 0x3f, 0xff);

        /// <summary>
        /// 説明ラベルのカラー
        /// </summary>
        private static readonly Color DESCRIPTION_DISABLE = new Color32(0x8f, 0x8f, 0x8f, 0xff);

        /// <summary>
        /// ラベルのカラー
        /// </summary>
        private static readonly Color LABEL_ENABLE = new Color32(0x3d, 0x90, 0xd8, 0xff);

        /// <summary>
        /// ラベルのカラー
        /// </summary>
        private static readonly Color LABEL_DISABLE = new Color32(0x8f, 0x8f, 0x8f, 0xff);

        /// <summary>
        /// 接頭辞アイコン
        /// </summary>
        public GameObject PrefixIcon;

        /// <summary>
        /// 左ラベル
        /// </summary>
        public CUIText LeftLabel;

        /// <summary>
        /// 右ラベル
        /// </summary>
        public CUIText RightLabel;

        /// <summary>
        /// 区切り線
        /// </summary>
        public GameObject Line;

        /// <summary>
        /// 説明ボタン
        /// </summary>
        public CUIButton BtnDescription;

        /// <summary>
        /// セットアイテム部位を設定
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="parts">部位</param>
        /// <param name="isEnable">有効状態</param>
        public void SetPartsType(string name, string parts, bool isEnable)
        {
            // オブジェクトを有効に
            this.PrefixIcon.SetActive(true);
            // Both labels are needed here: the left one carries the name and the right one the
            // part.
            this.LeftLabel.SetActive(true);
            this.RightLabel.SetActive(true);

            // テキストを設定
            this.LeftLabel.SetText(name);
            // The part is wrapped in brackets, so a part "Head" shows "(Head)"; a null part gives
            // "()" because string concatenation treats null as empty.
            this.RightLabel.SetText("(" + parts + ")");

            // カラーを設定
            Color color = SetItemAbilityListItem.DESCRIPTION_ENABLE;
            // A disabled row switches to the disabled description colour.
            if (!isEnable)
                color = SetItemAbilityListItem.DESCRIPTION_DISABLE;
            this.LeftLabel.SetColor(color);
            // Both labels get the same colour, so the name and the part read as one entry.
            this.RightLabel.SetColor(color);
        }

        /// <summary>
        /// 区切り線オブジェクトを設定
        /// </summary>
        public void SetLineType()
        {
            // オブジェクトを有効に
            this.Line.SetActive(true);
        }

        /// <summary>
        /// ラベル設定
        /// </summary>
        /// <param name="label">ラベル名</param>
        /// <param name="isEnable">有効状態</param>
        public void SetLabelType(string label, bool isEnable)
        {
            // オブジェクトを有効に
            this.LeftLabel.Enable();

            // テキストを設定
            this.LeftLabel.SetText(label);

            // カラーを設定
            Color color = SetItemAbilityListItem.LABEL_ENABLE;
            // Headings use the label colour pair, not the description pair the other text rows
            // use.
            if (!isEnable)
                color = SetItemAbilityListItem.LABEL_DISABLE;
            this.LeftLabel.SetColor(color);
        }

        /// <summary>
        /// 情報設定
        /// </summary>
        /// <param name="info">情報</param>
        /// <param name="isEnable">有効状態</param>
        public void SetInfoType(string info, bool isEnable)
        {
            // オブジェクトを有効に
            this.LeftLabel.Enable();

            // テキストを設定
            this.LeftLabel.SetText(info);

            // カラーを設定
            Color color = SetItemAbilityListItem.DESCRIPTION_ENABLE;
            // Info rows share the description colours with part rows, so their text matches.
            if (!isEnable)
                color = SetItemAbilityListItem.DESCRIPTION_DISABLE;
            this.LeftLabel.SetColor(color);
        }

        /// <summary>
        /// 説明ボタンタイプの情報を設定
        /// </summary>
        /// <param name="buttonHandler">ボタンのハンドラ</param>
        /// <param name="description">説明テキスト</param>
        /// <param name="isEnable">有効状態</param>
        public void SetInfoTypeDescriptionButton(IHandler buttonHandler, string description, bool isEnable)
        {
            // ラベルを有効に
            this.LeftLabel.Enable();

            // テキストを設定
            this.LeftLabel.SetText(description);

            // カラーを設定
            Color color = SetItemAbilityListItem.DESCRIPTION_ENABLE;
            // Same colour choice as SetInfoType; only the button steps below differ.
            if (!isEnable)
                color = SetItemAbilityListItem.DESCRIPTION_DISABLE;
            this.LeftLabel.SetColor(color);

            // ボタンを有効に
            this.BtnDescription.gameObject.SetActive(true);
            // ボタンのハンドラを設定
            this.BtnDescription.Handler = buttonHandler;
            // ボタンの位置をテキストの右に配置
            Vector3 pos = this.LeftLabel.transform.localPosition;
            // The button goes 10 units past the label's width, measured from the label's local
            // position: a label at x = 20 with width 150 puts the button at x = 180.
            pos.x += this.LeftLabel.Label.width + 10;
            // Only x was changed, so the button keeps the label's y and z and sits on the same
            // line.
            this.BtnDescription.transform.localPosition = pos;
        }
    }
}
