/*
 * Shows a chat bubble for a fixed time: OnShow activates the object and resets the timer, and
 * Update adds frame time and hides the object once MaxShowTime is reached.
 */
using UnityEngine;
using UIBase.NComponent;

namespace UIBase.NHud
{
    /// <summary>
    /// 玩家聊天气泡
    /// 气泡显示时间为2.0秒
    /// </summary>
    public class ChatBubble : IHud
    {
        public UISprite Frame;
        public UILabel Text;
        public Vector2 frameInterval;
        public Vector2 positionOffset;
        public Transform Tail;//气泡指针
		
		public float MaxShowTime = 2f;

        private float showTime;
        private bool isShow;

        protected void Update()
        {
            if (!isShow)
            {
                return;
            }

            // The check runs before this frame's time is added, so hiding happens on the first
            // frame after the total reaches MaxShowTime.
            if (showTime >= MaxShowTime)
            {
                isShow = false;
                gameObject.SetActive(false);
            }

            showTime += Time.deltaTime;
        }

        public void OnShow()
        {
            isShow = true;
            showTime = 0f;
            gameObject.SetActive(true);
        }
    }
}
