/*
 * Closes the toad hammer item selection list on release. It unloads the ToadHammerItemSelect
 * stored on the shared Field, then sets that Field reference to null.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NItemSelect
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var popup = field.StarforceToadHammerItemSelect;

            // 팝업 해제
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerItemSelect>.Unload(popup);
            {
                // The reference is nulled after the unload so that Field no longer refers to the
                // released list.
                field.StarforceToadHammerItemSelect = null;
            }
        }

        #endregion
    }
}
