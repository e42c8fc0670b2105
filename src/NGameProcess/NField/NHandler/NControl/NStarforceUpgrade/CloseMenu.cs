/*
 * Closes the whole star force upgrade menu on touch release by calling StarforceUpgrade.Close. The
 * down, long-down and hover callbacks are empty and the handler keeps no state.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class CloseMenu : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public CloseMenu()
        {
        }

        #endregion

        #region IHandler

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // 강화 메뉴 닫기
            NFunction.StarforceUpgrade.Close();
        }

        #endregion
    }
}
