/*
 * Keeps the GStar option control given at construction and returns that same reference from
 * Control. The class stores no other state and does no null check.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    /// <summary>
    /// GStar 옵션
    /// </summary>
    public class GstarOption
    {
        private NGameObject.NControl.GstarOption _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public GstarOption(NGameObject.NControl.GstarOption control)
        {
            this._control = control;
        }
        /// <summary>
        /// GstarOption.cs
        /// </summary>
        public NGameObject.NControl.GstarOption Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
