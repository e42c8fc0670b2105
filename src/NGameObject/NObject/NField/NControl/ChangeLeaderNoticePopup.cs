/*
 * Stores the character number for the leader-change notice and exposes its control with the
 * concrete type.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup]
    /// </summary>
    public class ChangeLeaderNoticePopup : AObjectControl
    {
        /// <summary>
        /// 캐릭터 번호
        /// </summary>
        private global::System.UInt64 charNo = 1;

        /// <summary>
        /// 캐릭터 번호
        /// </summary>
        public ulong CharNo
        {
            // Reads back 1 until a value is set, since the backing field starts at 1 rather than
            // 0.
            get
            {
                return this.charNo;
            }
            set
            {
                // Any value is stored as given, with no range check.
                this.charNo = value;
            }
        }

        /// <summary>
        /// [생성자]
        /// </summary>
        public ChangeLeaderNoticePopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.ChangeLeaderNoticePopup Control
        {
            get
            {
                // Null when the control is missing or of another type.
                return base.GetControl() as NGameObject.NControl.ChangeLeaderNoticePopup;
            }
        }
    }
}
