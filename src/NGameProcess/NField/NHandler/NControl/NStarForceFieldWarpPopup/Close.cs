/*
 * Close button of the star force field warp popup. On release it calls
 * StarForceFieldWarpPopup.ClosePopup; down, long-down and hover do nothing.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup
{
    public class Close : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Close()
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
            // Unlike Confirm, this handler does not also call CloseConfirmPopup.
            NGameProcess.NField.NFunction.StarForceFieldWarpPopup.ClosePopup();
        }

        #endregion
    }
}
