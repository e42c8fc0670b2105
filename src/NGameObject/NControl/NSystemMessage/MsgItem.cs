/*
 * One system message line made of a background, an optional icon and a text. Initialize sets how
 * long a message stays and how long it fades. Set lays out the text and icon and starts the timer.
 * ItemUpdate, when called, fades the line out during the last fadeTime seconds and then hides it.
 * Copy lets one item take over another's message and remaining time.
 */
using UnityEngine;

namespace NGameObject.NControl.NSystemMessage
{
    public class MsgItem : UIBase.NObject.IObject
    {
        private const int BACKGROUND_ORIGIN_WIDTH = 264;
        private readonly Vector2 BACKGROUND_SIZE_OFFSET = new Vector2(120, 4);

        public UIBase.NComponent.CUISprite _background;
        public UIBase.NComponent.CUISprite _icon;
        public UIBase.NComponent.CUIText _text;

        /// <summary>
        /// The visible flag is raised by Set and lowered by ItemUpdate once _endTime passes.
        /// </summary>
        private bool _isShow;
        private float _showTime;
        private float _fadeTime;
        /// <summary>
        /// Absolute time, in Time.time seconds, at which the message disappears; the fade covers
        /// the last _fadeTime seconds before it.
        /// </summary>
        private float _endTime;
        private Color _fontColor;

        public int FontSize
        {
            get { return _text.Label.fontSize; }
        }

        public bool IsShow
        {
            get { return _isShow; }
        }

        public float EndTime
        {
            get { return _endTime; }
        }

        /// <summary>
        /// With showTime 3, fadeTime 1 and Time.time 10, the end time becomes 14.
        /// </summary>
        private void SetTimer()
        {
            _isShow = true;
            _endTime = Time.time + _showTime + _fadeTime;
        }

        /// <summary>
        /// Hiding and fading happen only when this method is called, and only after Set or Copy has
        /// made the item visible.
        /// </summary>
        public void ItemUpdate()
        {
            if (false == _isShow)
            {
                return;
            }
            // After the end time the text is cleared and the icon and background are hidden. The
            // background and text colours are restored by the next Set or Copy.
            if (_endTime <= Time.time)
            {
                _isShow = false;
                _text.SetText(string.Empty);
                _icon.Sprite.gameObject.SetActive(false);
                _background.Sprite.gameObject.SetActive(false);
            }
            else if (_endTime - _fadeTime <= Time.time)
            {
                // Alpha drops linearly from 1 to 0 over the last fadeTime seconds, so with end 14
                // and fade 1, alpha is 0.5 at 13.5. With fadeTime 0 this branch is never reached,
                // because the first test already catches that time, so no division by zero
                // happens.
                float alpha = (_endTime - Time.time) / _fadeTime;
                Color color = new Color(_fontColor.r, _fontColor.g, _fontColor.b, alpha);
                _text.SetColor(color);
                color = new Color(1.0f, 1.0f, 1.0f, alpha);
                _icon.Sprite.color = color;
                _background.Sprite.color = color;
            }
        }

        /// <summary>
        /// The durations are kept for later Set calls, and the item starts hidden with a white font
        /// colour.
        /// </summary>
        public void Initialize(float showTime, float fadeTime)
        {
            _showTime = showTime;
            _fadeTime = fadeTime;
            _fontColor = Color.white;
            _isShow = false;
            _text.SetText(string.Empty);
            _icon.SetSprite(string.Empty);
            _icon.Sprite.gameObject.SetActive(false);
            _background.Sprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// Takes over another item's text, visibility, end time, font colour and icon, but keeps
        /// this item's own show and fade durations. A copied message therefore fades over this
        /// item's fadeTime.
        /// </summary>
        public void Copy(MsgItem target)
        {
            _text.SetText(target._text.Label.text, true);
            _isShow = target._isShow;
            _endTime = target._endTime;
            SetFontColor(target._fontColor);
            _icon.SetSprite(target._icon.Sprite.spriteName, true);
            _icon.Sprite.gameObject.SetActive(target._icon.Sprite.gameObject.activeSelf);

            // 출력 영역을 구한다.
            Vector2 area = new Vector2(_text.Label.width + _icon.Sprite.width * 0.5f, _text.Label.height);

            _background.Sprite.color = Color.white;
            _background.Sprite.gameObject.SetActive(true);


            // The icon width stays 0 when the icon is hidden, which leaves the text centred.
            float iconWidth = 0.0f;
            if (_icon.Sprite.gameObject.activeSelf == true)
            {
                // 아이콘 영역을 조절한다.
                _icon.Sprite.transform.localPosition = new Vector3(-area.x * 0.5f, 0f);
                _icon.Sprite.color = target._icon.Sprite.color;
                iconWidth = _icon.Sprite.width;
            }

            // 텍스트 영역을 조절한다.
            _text.gameObject.transform.localPosition = new Vector3((int)(iconWidth * 0.5), _text.gameObject.transform.localPosition.y, 0f);
        }

        /// <summary>
        /// When an atlas is given, it must be set before the sprite name is applied, so that the
        /// name is looked up in that atlas.
        /// </summary>
        public void Set(string message, string iconName, UIAtlas atlas = null)
        {
            _text.SetText(message, true);

            // 텍스트 영역 크기를 구한다.
            Vector2 area = new Vector2(_text.Label.width, _text.Label.height);

            if (null != atlas)
            {
                _icon.SetAtlas(atlas);
            }

            float iconWidth = 0.0f;

            // 아이콘을 조절한다.
            if (false == iconName.Equals(string.Empty) && "blank64" != iconName)
            {
                _icon.SetSprite(iconName, true);
                iconWidth = _icon.Sprite.width;
                area.x += _icon.Sprite.width * 0.5f;
                _icon.Sprite.color = Color.white;

                // 아이콘 영역을 조절한다.
                _icon.Sprite.transform.localPosition = new Vector3(-area.x * 0.5f, 0f);
                _icon.Sprite.gameObject.SetActive(true);
            }

            _background.Sprite.color = Color.white;
            _background.Sprite.gameObject.SetActive(true);

            // 텍스트 영역을 조절한다.
            _text.SetColor(_fontColor);
            _text.gameObject.transform.localPosition = new Vector3((int)(iconWidth * 0.5), _text.gameObject.transform.localPosition.y, 0f);
            // The timer starts after layout, so each Set call restarts the full show and fade
            // period.
            SetTimer();
        }

        public void SetFontColor(Color color)
        {
            _fontColor = color;
            _text.SetColor(color);
        }
    }
}
