/*
 * Closes the stamina popup on touch release. It unloads the StaminaPopup stored on the shared
 * Field through the UI loader, then clears the Field reference.
 */
namespace NGameProcess.NField.NHandler.NControl.NStaminaPopup
{
    /// <summary>
    /// 피로도 팝업 닫기
    /// </summary>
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
            // 팝업
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.StaminaPopup popup = field.StaminaPopup;

            // 팝업 해제
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StaminaPopup>.Unload(popup);
            // The reference is cleared after the unload so that Field no longer holds the released
            // popup.
            field.StaminaPopup = null;
        }

        #endregion
    }
}
