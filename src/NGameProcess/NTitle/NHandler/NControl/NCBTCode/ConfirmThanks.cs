namespace NGameProcess.NTitle.NHandler.NControl.NCBTCode
{
    using NBase.NObject;

    /// <summary>
    /// Handles the confirm button on the CBT thanks popup, which ends the CBT code flow.
    /// </summary>
    public class ConfirmThanks : IHandler
    {
		/// <summary>
		/// 押した.
		/// </summary>
		public void OnDown()
		{
		}

		/// <summary>
		/// 長押し.
		/// </summary>
		public void OnLongDown()
		{
		}

		/// <summary>
		/// ホバリング.
		/// </summary>
		public void OnHover()
		{
		}

        /// <summary>
        /// 離す.
        /// </summary>
        public void OnUp()
        {
			// CBTCODEコントロールを削除.
			NGameProcess.NTitle.NFunction.CBTCode.Close();
        }
    }
}
