/*
 * Shows one entry of an upgrade result list in one of four forms, chosen by SetType: grade values,
 * large text, small text, or a line break. SetType hides all four sets, shows the chosen one,
 * fills its texts, then sizes the item's BoxCollider and Size from that set's UIWidget. Size is
 * only assigned in SetType, so it stays zero until SetType is called.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using NBase;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupUpgradePopup
{
    /// <summary>
    /// 結果一覧項目
    /// </summary>
    public class ResultListItem : UIListItem
    {

        /// <summary>
        /// 表示タイプ
        /// </summary>
        public enum EType
        {
            /// <summary>
            /// グレード
            /// </summary>
            Star,

            /// <summary>
            /// 大きいテキスト
            /// </summary>
            LargeText,

            /// <summary>
            /// 小さいテキスト
            /// </summary>
            SmallText,

            /// <summary>
            /// 改行
            /// </summary>
            Newline,
        }

        /// <summary>
        /// 項目サイズプロパティ
        /// </summary>
        public Vector2 Size { get; private set; }

        /// <summary>
        /// グレードセット
        /// </summary>
        public GameObject StarSet;

        /// <summary>
        /// LargeTextセット
        /// </summary>
        public GameObject LargeTextSet;

        /// <summary>
        /// SmallTextセット
        /// </summary>
        public GameObject SmallTextSet;

        /// <summary>
        /// 改行セット
        /// </summary>
        public GameObject NewlineSet;

        /// <summary>
        /// アイテムグレード
        /// </summary>
        public CUIText StarValue1;
        /// <summary>
        /// Only the Star form uses value2, which goes here while value1 goes to StarValue1.
        /// </summary>
        public CUIText StarValue2;

        /// <summary>
        /// LargeTextテキスト
        /// </summary>
        public CUIText LargeTextValue;

        /// <summary>
        /// SmallTextテキスト
        /// </summary>
        public CUIText SmallTextValue;


        /// <summary>
        /// 指定したタイプで表示を設定
        /// </summary>
        /// <param name="type">表示タイプ</param>
        /// <param name="value1">値1</param>
        /// <param name="value2">値2</param>
        public void SetType(EType type, string value1 = "", string value2 = "")
        {
            // 指定された要素だけを表示させるように
            this.StarSet.SetActive(false);
            // All four sets are hidden first, so a reused item that showed another form keeps only
            // the one chosen now.
            this.LargeTextSet.SetActive(false);
            this.SmallTextSet.SetActive(false);
            this.NewlineSet.SetActive(false);

            // 表示item
            UIWidget widget = null;

            // タイプで分岐
            switch (type)
            {
                case EType.Star:
                    this.StarSet.SetActive(true);
                    // Each set object must carry a UIWidget, since its size becomes the item's
                    // size below.
                    widget = this.StarSet.GetComponent<UIWidget>();

                    // 値を設定
                    this.StarValue1.SetText(value1);
                    this.StarValue2.SetText(value2);

                    break;
                case EType.LargeText:
                    this.LargeTextSet.SetActive(true);
                    widget = this.LargeTextSet.GetComponent<UIWidget>();

                    // 値を設定
                    this.LargeTextValue.SetText(value1);
                    break;
                case EType.SmallText:
                    this.SmallTextSet.SetActive(true);
                    widget = this.SmallTextSet.GetComponent<UIWidget>();

                    // 値を設定
                    this.SmallTextValue.SetText(value1);
                    break;
                case EType.Newline:
                    this.NewlineSet.SetActive(true);
                    // Newline fills no text; value1 and value2 are ignored for it.
                    widget = this.NewlineSet.GetComponent<UIWidget>();
                    break;
                // type must be one of the four members: any other value leaves widget null when
                // the sizing below reads it.
                default :
                    break;
            }

            // 大きさを調整
            BoxCollider collider = this.GetComponent<BoxCollider>();
            // The collider takes the widget's width and height and keeps its own depth: a 300 by
            // 40 widget with collider depth 1 gives a collider of (300, 40, 1).
            collider.size = new Vector3(
                                widget.localSize.x,
                                widget.localSize.y,
                                collider.size.z
                                );

            // 大きさを設定
            this.Size = widget.localSize;
        }

    }
}
