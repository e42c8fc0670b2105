/*
 * Exposes the damage effect popup's control and carries an int index for callers to set and read.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.DamageEffectPopup]
    /// </summary>
    public class DamageEffectPopup : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public DamageEffectPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.DamageEffectPopup Control
        {
            get
            {
                // Null for a missing or mismatched control.
                return base.GetControl() as NGameObject.NControl.DamageEffectPopup;
            }
        }

        /// <summary>
        /// 임시 인덱스
        /// </summary>
        public int TempIndex
        {
            // Starts at 0, and the value is stored as given with no range check.
            get;
            set;
        }
    }
}
