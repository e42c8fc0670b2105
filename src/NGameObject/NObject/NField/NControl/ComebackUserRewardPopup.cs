/*
 * Gives typed access to the comeback user reward popup's control; the class adds no fields.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.ComebackUserRewardPopup]
    /// </summary>
    public class ComebackUserRewardPopup : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public ComebackUserRewardPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.ComebackUserRewardPopup Control
        {
            get
            {
                // The as cast yields null for a missing or mismatched control.
                return base.GetControl() as NGameObject.NControl.ComebackUserRewardPopup;
            }
        }
    }
}
