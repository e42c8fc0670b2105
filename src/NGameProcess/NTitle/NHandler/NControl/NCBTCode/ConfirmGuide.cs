/*
 * Confirm button of the guide popup. On release it hides the guide popup and shows the research
 * popup of the same CBTCode control.
 */
namespace NGameProcess.NTitle.NHandler.NControl.NCBTCode
{
    using NBase.NObject;

    public class ConfirmGuide : IHandler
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
            NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;

            // ポップアップ.
            title.CBTCode.Control.GuidePopup.SetActive(false);
            title.CBTCode.Control.ResearchPopup.SetActive(true);
        }
    }
}
