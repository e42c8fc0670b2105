/*
 * Cancels the toad hammer confirmation popup. On release it unloads the ToadHammerConfirmPopup
 * held on the shared Field through the UI loader and clears the Field reference, without sending
 * any request.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NStarforceToadHammer;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NConfirm
{
    /// <summary>
    /// 두꺼비망치 확인용 선택팝업
    /// </summary>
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
            // 팝업
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            ToadHammerConfirmPopup popup = field.StarforceToadHammerConfirmPopup;

            // 팝업 해제
            NGameProcess.NField.NFunction.NResource.NUI.Loader<ToadHammerConfirmPopup>.Unload(popup);
            {
                // The reference is cleared after the unload so that Field no longer points at the
                // released popup.
                field.StarforceToadHammerConfirmPopup = null;
            }
        }

        #endregion
    }
}
