/*
 * Drives a UISlider's value, either directly through SetValue or as a timed linear animation.
 * SetAnimValue stores an AnimInfo snapshot. Each Update asks it for the offset from the start
 * ratio and writes start plus offset through SetValue, which clamps the value and skips tiny
 * changes. When the time is up, the final value is written, the animation is dropped and the end
 * callback, if set, is called.
 */
namespace UIBase.NComponent
{
    using static ReferenceCollection;

    public class CUISlider : IComponent
    {
        public UISlider Slider;

        /// <summary>
        /// Records when an animation started and how far it must move; it stores the change rather
        /// than the goal, so callers add StartRatio to its output.
        /// </summary>
        private struct AnimInfo
        {
            private float _startTime;
            private float _timeLength;

            private float _startRatio;
            private float _goalRatio;
            private float _different;

            public AnimInfo(float startRatio, float goalRatio, float timeLength)
            {
                _startTime = 0f;
                _timeLength = 0f;

                _startRatio = 0f;
                _goalRatio = 0f;
                _different = 0f;

                // Zero would be a divisor in GetRatio; instead the error is logged and every field
                // stays 0.
                if (0f == timeLength)
                {
                    UIDebuger.LogError("timeLength can not be zero");
                    return;
                }


                // Only the upper end is clamped here; a goal below the minimum is left to
                // SetValue's clamp.
                if (1f < goalRatio)
                {
                    goalRatio = 1f;
                }

                _startTime = UnityEngine.Time.realtimeSinceStartup;
                _timeLength = timeLength;

                _startRatio = startRatio;
                _goalRatio = goalRatio;
                _different = goalRatio - startRatio;
            }

            public float StartRatio
            {
                get
                {
                    return _startRatio;
                }
            }

            /// <summary>
            /// Returns the offset from the start ratio. For start 0.2, goal 0.8 and a length of 2
            /// seconds with 1 second elapsed, clearRatio is 0.5 and the offset 0.3, so Update
            /// writes 0.5. Returns false once the elapsed fraction passes the maximum, giving the
            /// offset for the full fraction.
            /// </summary>
            public bool GetRatio(out float ratio)
            {
                float clearRatio = (UnityEngine.Time.realtimeSinceStartup - _startTime) / _timeLength;

                if ( Value.MAX_RATIO < clearRatio )
                {
                    ratio = _different * Value.MAX_RATIO;
                    return false;
                }

                ratio = _different * clearRatio;
                return true;
            }
        }

        #region Field

        /// <summary>
        /// Null when no animation runs, in which case Update does nothing.
        /// </summary>
        private AnimInfo? _animInfo;

        #endregion

        #region UnityMethod

        private void Update()
        {
            float ratio = 0f;

            if ( !_animInfo.HasValue )
            {
                return;
            }

            // The final value is written and the animation cleared before the end callback runs,
            // so the callback reads the final value and may start a new animation.
            if ( !_animInfo.Value.GetRatio( out ratio ) )
            {
                SetValue( ( float ) _animInfo.Value.StartRatio + ratio );
                _animInfo = null;
                if (_endCallback != null)
                {
                    _endCallback();
                }
                return;
            }

            SetValue( ( float ) _animInfo.Value.StartRatio + ratio );
        }

        private void Awake()
        {
            UIDebuger.NullBreak( Slider, gameObject + Debug.NULL_OBJECT );
        }

        #endregion


        // 0 ~ 1;

        public void SetValue(float ratio)
        {
            #region Tiny Valid

            // Clamps into the ratio range, then ignores changes under 0.001 so tiny animation
            // steps do not reassign the slider.
            if ( ratio < Value.MIN_RATIO )
            {
                ratio = Value.MIN_RATIO;
            }

            else if ( Value.MAX_RATIO < ratio )
            {
                ratio = Value.MAX_RATIO;
            }

            if ( UnityEngine.Mathf.Abs( Slider.value - ratio ) < 0.001f )
            {
                return;
            }

            #endregion

            Slider.value = ratio;
        }

        // 0 ~ 1;

        public void SetAnimValue(float goalRatio, float timeLength)
        {
            // Any running animation is cancelled first, even when the goal equals the current
            // value and nothing new starts; the end callback is not called in that case.
            _animInfo = null;

            if ( Slider.value == goalRatio )
            {
                return;
            }

            // Starts from the slider's current value, so retargeting mid-animation continues from
            // where the slider is.
            _animInfo = new AnimInfo( Slider.value, goalRatio, timeLength );
        }

        public void SetAnimValue(float startRatio, float goalRatio, float timeLength)
        {
            #region Tiny Valid

            // Unlike the other overload, an equal start and goal leaves a running animation
            // untouched.
            if ( startRatio == goalRatio )
            {
                return;
            }

            #endregion

            _animInfo = new AnimInfo( startRatio, goalRatio, timeLength );
        }

        /// <summary>
        /// Cancels the animation without calling the end callback before resetting to the minimum.
        /// </summary>
        public void ClearValue()
        {
            _animInfo = null;

            SetValue( ReferenceCollection.Value.MIN_RATIO );
        }

        /// <summary>
        /// Cancels without calling the end callback and jumps to the given ratio.
        /// </summary>
        public void StopAnim( float ratio )
        {
            _animInfo = null;
            SetValue( ratio );
        }

        /// <summary>
        /// Kept across animations until replaced; it runs after every animation that reaches its
        /// end.
        /// </summary>
        private ReferenceCollection.Callback.NormalCallback _endCallback;

        public void SetCallback( ReferenceCollection.Callback.NormalCallback endCallback )
        {
            _endCallback = endCallback;
        }
    }
}
