/*
 * Closes the skill popup on touch release. It unloads the SkillPopup held on the shared Field
 * through the UI loader, then clears that Field reference.
 */
namespace NGameProcess.NField.NHandler.NControl.NSkillPopup
{
    /// <summary>
    /// 팝업에서 닫기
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
            NGameObject.NObject.NField.NControl.SkillPopup control = NGameObject.NObject.Static.Instance.Field.SkillPopup;

            // 팝업 해제
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SkillPopup>.Unload(control);
            {
                // The reference is cleared after the unload so that Field no longer points at the
                // released popup and later code can check it for null.
                NGameObject.NObject.Static.Instance.Field.SkillPopup = null;
            }
        }

        #endregion
    }
}
