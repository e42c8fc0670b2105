/*
 * Holds the number of the notice to delete and exposes the guild menu's delete notice popup
 * control with its concrete type.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.DeleteNoticePopup]
    /// </summary>
    public class DeleteNoticePopup : AObjectControl
    {
        /// <summary>
        /// 공지사항 번호
        /// </summary>
        public long noticeNo
        {
            // Starts at 0 until a caller sets the notice number.
            get;
            set;
        }

        /// <summary>
        /// [생성자]
        /// </summary>
        public DeleteNoticePopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.NGuildMenu.DeleteNoticePopup Control
        {
            get
            {
                // Null for a missing or mismatched control.
                return base.GetControl() as NGameObject.NControl.NGuildMenu.DeleteNoticePopup;
            }
        }
    }
}
