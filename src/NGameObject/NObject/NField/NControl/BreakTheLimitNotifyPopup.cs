/*
 * Exposes the break-the-limit notice popup's control with its concrete type and adds no fields of
 * its own.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BreakTheLimitNotifyPopup]
    /// </summary>
    public class BreakTheLimitNotifyPopup : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public BreakTheLimitNotifyPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BreakTheLimitNotifyPopup Control
        {
            get
            {
                // Null comes back when the stored control is absent or not this popup type,
                // because of the as cast.
                return base.GetControl() as NGameObject.NControl.BreakTheLimitNotifyPopup;
            }
        }
    }
}
