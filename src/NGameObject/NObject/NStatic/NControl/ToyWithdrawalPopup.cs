namespace NGameObject.NObject.NStatic.NControl
{
    /// <summary>
    /// Cached state for the withdrawal popup. Result carries the outcome.
    /// </summary>
    public class ToyWithdrawalPopup : AObjectControl
    {
        /// <summary>
        /// 처리 결과
        /// </summary>
        public enum EResult
        {
            /// <summary>
            /// 이용 가능
            /// </summary>
            Enable,
            /// <summary>
            /// 확인
            /// </summary>
            Confirm,
            /// <summary>
            /// 취소
            /// </summary>
            Cancel,
        }

        /// <summary>
        /// Defaults to Enable, the first enum member, until it is set.
        /// </summary>
        private EResult result;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public ToyWithdrawalPopup()
        {
        }
        /// <summary>
        /// 결과
        /// </summary>
        public EResult Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
        /// <summary>
        /// ToyWithdrawalPopup.cs
        /// </summary>
        public NGameObject.NControl.ToyWithdrawalPopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.ToyWithdrawalPopup;
            }
        }
    }
}
