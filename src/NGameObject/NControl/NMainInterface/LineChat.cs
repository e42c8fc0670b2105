/*
 * Holds the widgets of a one-line chat display (message text, frame, icon, show button, panel and
 * a position tween), together with timing and colour constants and the item attached to a message.
 */
using Logic.NFeature;

using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class LineChat : UnityEngine.MonoBehaviour
    {
        private const int VISIBLE_MAINTANCE_TIME_LENGTH = 10;
        private const int HIDE_ANIMATION_TIME_LENGTH = 1;

        private const int LINE_TEXT_START_POSITION_Y = -400;

        private UnityEngine.Color32 defaultColor = new UnityEngine.Color32(254, 202, 0, 255);

        private UnityEngine.Color32 MegaphoneItemColor = new UnityEngine.Color32(0, 168, 255, 255);

        public CUIText Message;
        public CUISprite Frame;
        public CUISprite Icon;
        public CUIButton ShowButton;

        public UIPanel MessageView;
        public TweenPosition TP;

        private float lastPushTime;

        public Item ShowItem;

        public void Push(string message)
        {
        }

        public void Push(string message, UnityEngine.Color color)
        {
        }

        public void Push(string message, Item showItem)
        {
        }

        /// <summary>
        /// Fades the message, frame and icon together. Color is a struct, so each colour is copied,
        /// its alpha changed and written back, which keeps the RGB values.
        /// </summary>
        private void SetAlpha(float alpha)
        {
            UnityEngine.Color c;
            c = Message.Label.color;
            c.a = alpha;
            Message.Label.color = c;

            c = Frame.Sprite.color;
            c.a = alpha;
            Frame.Sprite.color = c;

            c = Icon.Sprite.color;
            c.a = alpha;
            Icon.Sprite.color = c;
        }

        private void Update()
        {
        }
    }
}
