/*
 * SP reset button handler. All four input callbacks, release included, are empty, so touching it
 * has no effect here.
 */
namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NRegistPopup
{
    /// <summary>
    /// SP 초기화
    /// </summary>
    public class Reset : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Reset()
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
        }

        #endregion
    }
}
