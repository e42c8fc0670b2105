/*
 * Fades a packed sprite's alpha from 1 to 0 over the tail of its current animation, timed in real
 * time so time scale has no effect. Update waits until the sprite has a current animation, then
 * fixes the start, fade-start and end times once. After that it lowers alpha each frame, and at
 * the end it stops the animation and calls callbackEnd. SetStartRatio only takes effect if it runs
 * before that first initialization.
 */
using UnityEngine;
using NBase.NObject;


namespace ClientLogic.NEffect
{
    public class FadeOut : MonoBehaviour 
    {
        public CallbackEnd callbackEnd;

        private bool _isInit = false;
        private bool _isStart = false;
        private EzPackedSprite _sprite = null;
        private float _addtionalTime = 0f;
        private float _startRatio = 1f;
        private float _length = 0f;
        private float _startTime = 0f;
        private float _endTime = 0f;
        private float _effectStartTime = 0f;
        private float _prevAlpha = 0f;

        public delegate void CallbackEnd();
        private enum EState
        {
            Stand = 0,
            Anim,
            End,
        }
        /// <summary>
        /// Stand until initialized or before the fade starts, End once past the end time, otherwise
        /// Anim.
        /// </summary>
        private EState GetState()
        {
            if (!_isInit)
                return EState.Stand;

            if (_effectStartTime > Time.realtimeSinceStartup)
                return EState.Stand;

            if (Time.realtimeSinceStartup > _endTime)
                return EState.End;

            return EState.Anim;
        }

        // Use this for initialization
        private void Awake()
        {
            _sprite = this.GetComponent<EzPackedSprite>();
            if (null == _sprite)
                return;
        }

        // Update is called once per frame
        private void Update()
        {
            EState state = GetState();
            if (state == EState.Stand)
            {
                if (!_isInit && _sprite.GetCurAnim() != null)
                {
                    Initialize();
                    _isInit = true;
                }
            }
            else if (state == EState.Anim)
            {
                // Example: a 2 s animation with SetStartRatio(500, 75) fades from 1.875 s to 2.5 s
                // after start, so at 2.1875 s loopRatio is 0.5 and alpha is 0.5.
                float totTime = _endTime - _effectStartTime;
                float loopAnim = Time.realtimeSinceStartup - _effectStartTime;
                float loopRatio = loopAnim / totTime;

                float alpha = Mathf.Lerp(0f, 1f, loopRatio);
                float fadeAlpha = 1f - alpha;

                // Skips SetColor when alpha has not changed since the last frame.
                if (_prevAlpha == fadeAlpha)
                    return;

                Color color = _sprite.color;
                color.a = 1f - alpha;
                _sprite.SetColor(color);

                _prevAlpha = fadeAlpha;
            }
            else if (state == EState.End)
            {
                // End stays true on every later frame, so this runs on each Update until the
                // component is disabled or destroyed.
                _sprite.StopAnim();
                callbackEnd();
            }
        }


        private void Initialize()
        {
            _length = _sprite.GetCurAnim().GetDuration() + _addtionalTime;
            _startTime = Time.realtimeSinceStartup;
            _endTime = _startTime + _length;
            // The default startRatio of 1 puts the fade start at the end time, so the sprite goes
            // straight from full alpha to End.
            _effectStartTime = _startTime + (_length * _startRatio);
        }

        /// <summary>
        /// addtionalTime is in milliseconds and startRatio is a percentage of the lengthened
        /// duration.
        /// </summary>
        public void SetStartRatio(int addtionalTime, int startRatio)
        {
            _addtionalTime = ((float)addtionalTime) * 0.001f;
            _startRatio = ((float)startRatio) * 0.01f;
        }
    }

}
