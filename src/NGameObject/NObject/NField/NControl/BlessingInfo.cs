/*
 * Gives typed access to the blessing info control; the class keeps no state of its own.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BlessingInfo]
    /// </summary>
    public class BlessingInfo : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public BlessingInfo()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BlessingInfo Control
        {
            get
            {
                // The as cast turns a missing or mismatched control into null rather than
                // throwing.
                return base.GetControl() as NGameObject.NControl.BlessingInfo;
            }
        }
    }
}
