/*
 * Gives typed access to the chair message failure popup's control; no state lives here.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.ChairMessageFailPopup]
    /// </summary>
    public class ChairMessageFailPopup : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public ChairMessageFailPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.ChairMessageFailPopup Control
        {
            get
            {
                // The as cast turns a missing or mismatched control into null rather than
                // throwing.
                return base.GetControl() as NGameObject.NControl.ChairMessageFailPopup;
            }
        }
    }
}
