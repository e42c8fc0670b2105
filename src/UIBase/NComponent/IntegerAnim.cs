/*
 * Counts a displayed number from a start value to a goal over a time span, sampled on demand.
 * SetData records the start time and values, and each GetValue call interpolates linearly by the
 * elapsed fraction and returns the number as text. GetValue returns true while the count runs, and
 * false with the exact goal once the fraction reaches the maximum ratio. MoneyAnim does the same
 * and adds digit grouping.
 */
using UnityEngine;

namespace UIBase.NComponent
{
    using Time = UnityEngine.Time;

    #region Currency

    public class IntegerAnim : IAnim
    {
        private float _startTime = 0f;
        private float _timeLength = 0f;

        private ulong _start = 0L;
        private ulong _goal = 0L;
        /// <summary>
        /// Signed so that a goal below the start counts down: the unsigned subtraction wraps, and
        /// the cast to long yields the negative difference, so start 100 and goal 40 give -60.
        /// </summary>
        private long _difference = 0L;

        public IntegerAnim()
        {
        }

        /// <summary>
        /// Elapsed fraction of the time span; it keeps growing past the maximum after the span
        /// ends.
        /// </summary>
        private float _ratio
        {
            get
            {
                return (Time.realtimeSinceStartup - _startTime) / _timeLength;
            }
        }

        public void SetData(float timeLength, ulong start, ulong goal)
        {
            _startTime = Time.realtimeSinceStartup;
            _timeLength = timeLength;

            _start = start;
            _goal = goal;
            _difference = (long) (goal - start);
        }
    
        public bool GetValue(out string value)
        {
            // Once the span is over, the goal itself is returned, so interpolation rounding cannot
            // leave the final text off target.
            if (_ratio >= ReferenceCollection.Value.MAX_RATIO)
            {
                value = _goal.ToString();
                return false;
            }

            // Computed in floating point: start 100, difference -60 and fraction 0.5 give 70.
            ulong goal = (ulong)(_start + ( _difference * _ratio ));

            value = goal.ToString();

            return true;
        }
    }

    public class MoneyAnim : IAnim
    {
        private float _startTime = 0f;
        private float _timeLength = 0f;

        private ulong _start = 0L;
        private ulong _goal = 0L;
        private long _difference = 0L;

        public MoneyAnim()
        {
        }

        private float _ratio
        {
            get
            {
                return (Time.realtimeSinceStartup - _startTime) / _timeLength;
            }
        }

        public void SetData(float timeLength, ulong start, ulong goal)
        {
            _startTime = Time.realtimeSinceStartup;
            _timeLength = timeLength;

            _start = start;
            _goal = goal;
            _difference = (long) (goal - start);
        }

        public bool GetValue(out string value)
        {
            if (_ratio >= ReferenceCollection.Value.MAX_RATIO)
            {
                value = ConvertType(_goal);
                return false;
            }

            ulong goal = (ulong)(_start + ( _difference * _ratio ));

            // ex) 12345 -> 12,345

            value = ConvertType( goal );

            return true;
        }

        public string ConvertType(ulong value)
        {
            // Group separators follow the current culture; the # placeholders print nothing for 0,
            // so zero formats to an empty string.
            string goldtype = string.Format("{0:#,###}", value);

            if (string.IsNullOrEmpty(goldtype))
            {
                // Covers that zero case.
                return "0";
            }

            return goldtype;
        }
    }

    #endregion
}
