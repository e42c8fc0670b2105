/*
 * Exposes the combined duty notice popup's control, whose type lives under NCombinedDuty.NDuty
 * rather than directly under NControl.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CombinedDutyNotifyPopup]
    /// </summary>
    public class CombinedDutyNotifyPopup : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public CombinedDutyNotifyPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.NCombinedDuty.NDuty.CombinedDutyNotifyPopup Control
        {
            get
            {
                // The as cast gives null when the control is absent or of another type.
                return base.GetControl() as NGameObject.NControl.NCombinedDuty.NDuty.CombinedDutyNotifyPopup;
            }
        }
    }
}
