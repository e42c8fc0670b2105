/*
 * Cancels the transmission confirmation popup. On release it unloads the TransmissionConfirmPopup
 * kept on the shared Field through the UI loader, then clears that reference. No request is sent.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NStarforceTransmission;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NConfirm
{
    public class Cancel : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Cancel()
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
            // 팝업의 닫기
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            TransmissionConfirmPopup popup = field.StarforceTransmissionConfirmPopup;

            // 팝업 해제
            NGameProcess.NField.NFunction.NResource.NUI.Loader<TransmissionConfirmPopup>.Unload(popup);
            {
                // The reference is cleared after the unload so that Field stops referring to the
                // released popup.
                field.StarforceTransmissionConfirmPopup = null;
            }
        }

        #endregion
    }
}
