/*
 * Close button of the choose step in potential revaluation. Instead of closing anything, it opens
 * the not-choose inner popup with the Info captured at construction.
 */
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NChoosePopup
{
    public class Close : NBase.NObject.IHandler
    {
        /// <summary>
        /// Item popup Info handed on unchanged to the not-choose popup.
        /// </summary>
        private NGameObject.NControl.NItemPopup.NData.Info info;

        public Close(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            this.info = info;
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
            // Opening the not-choose popup is the only action; no popup is closed here.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialReValuationNotChoosePopup,
                info);
        }
    }
}
