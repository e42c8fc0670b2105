/*
 * Holds the coupon text for the coupon popup and exposes its control with the concrete type.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CouponPopup]
    /// </summary>
    public class CouponPopup : AObjectControl
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string Text = string.Empty;
        /// <summary>
        /// [생성자]
        /// </summary>
        public CouponPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CouponPopup Control
        {
            get
            {
                // Null when the control is absent or of another type.
                return base.GetControl() as NGameObject.NControl.CouponPopup;
            }
        }
    }
}
