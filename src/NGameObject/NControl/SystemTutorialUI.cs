/*
 * Holds the references for a tutorial overlay: focus highlights, mask, text boxes, portrait, and
 * text and arrow anchor points. Each LateUpdate it keeps its panel above every other panel unless
 * a reconnect or tutorial-skip popup exists. It does this by dropping and re-raising itself,
 * blocking input behind it, and moving its skip button to the top of the back-button stack.
 */
using NBase.NProcess;
using System.Collections.Generic;
using NGameObject.NObject;
using UIBase;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class SystemTutorialUI : IControl
    {
        public UIPanel Panel;
        public CUIButton TouchScreen;
        public GameObject TouchScreenRoot;
        public CUIButton SkipButton;

        public GameObject FocusRoot;
        public CUISpriteAnim FocusBox;
        public CUISpriteAnim FocusCircle;
        public GameObject Mask;

        public CUIButton FocusTouch;

        public GameObject TextBox;
        public CUISprite TextPortrait;
        public CUIText Text;
        public CUISprite TextBackground;

        public GameObject Portrait;
        public CUISprite PortraitBackground;
        public CUISprite PortraitBoxTail;
        public UIWidget PortraitAttachPoint;

        public GameObject FullTextBox;
        public GameObject FullTextBoxIcon;
        public CUIText FullText;
        public CUISprite FullTextPortrait;

        #region Common
        public GameObject TextPointCenter;
        public GameObject TextPointTop;
        public GameObject TextPointLeft;
        public GameObject TextPointRight;
        public GameObject TextPointBottom;
        public GameObject TextPointTopRight;
        public GameObject TextPointTopLeft;
        public GameObject TextPointBottomRight;
        public GameObject TextPointBottomLeft;
        #endregion

        #region Arrow
        public CUISprite FocusArrow;
        public GameObject ArrowPointRoot;
        public GameObject ArrowPointTop;
        public GameObject ArrowPointLeft;
        public GameObject ArrowPointRight;
        public GameObject ArrowPointBottom;
        public GameObject ArrowPointTopRight;
        public GameObject ArrowPointTopLeft;
        public GameObject ArrowPointBottomRight;
        public GameObject ArrowPointBottomLeft;
        #endregion

        public CUITexture Texture;

        public SystemTutorialUI()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(SkipButton);
        }

        private void LateUpdate()
        {
            Field field = NObject.Static.Instance.Field;

            // While either of these popups exists, the tutorial panel is left where it is.
            if (null != field.ReconnectPopup || null != field.SystemTutorialSkipPopup)
                return;

            // get top
            int top_depth = UIBase.UIMain.Instance.DepthManager.GetTopPanelDepth();
            // The drop and re-raise below only happen after another panel has risen above this
            // one.
            if (Panel.depth >= top_depth)
                return;

            // backgroud drop
            UIBase.UIMain.Instance.DepthManager.Drop(this.gameObject);

            // re push to
            UIBase.UIMain.Instance.DepthManager.Raise(this.gameObject, false);

            // 뒷쪽 차단
            InputBlocker.Instance.DisableBackground();

            // push top
            var pending = new Stack<CUIButton>();
            // Empties the back-button stack and discards every SkipButton entry. pending holds the
            // other entries in reverse order.
            while (0 < StackBackButton.Count)
            {
                var item = StackBackButton.Pop();

                if (SkipButton == item)
                    continue;

                pending.Push(item);
            }

            // Popping pending restores the original order, so SkipButton appears only once, on
            // top. Example: a stack of A, Skip, B (bottom to top) becomes A, B, Skip.
            while (0 < pending.Count)
            {
                var item = pending.Pop();
                StackBackButton.Push(item);
            }

            StackBackButton.Push(SkipButton);
        }
    }
}
