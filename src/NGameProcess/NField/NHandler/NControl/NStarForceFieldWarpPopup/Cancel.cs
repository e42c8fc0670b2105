/*
 * Cancel button of the star force field warp confirmation. On release it only calls
 * CloseConfirmPopup, whereas the matching Confirm handler also calls ClosePopup.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup
{
    public class Cancel : NBase.NObject.IHandler
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public Cancel()
        {
        }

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
            NGameProcess.NField.NFunction.StarForceFieldWarpPopup.CloseConfirmPopup();
        }
    }
}
