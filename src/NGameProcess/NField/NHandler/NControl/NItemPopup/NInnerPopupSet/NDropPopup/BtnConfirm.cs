/*
 * Confirm button of the drop confirmation popup. On release it sends the drop request for the item
 * number given at construction.
 */
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NDropPopup
{
    public class BtnConfirm : NBase.NObject.IHandler
    {
        /// <summary>
        /// Item number fixed when the button is wired; OnUp sends nothing else.
        /// </summary>
        private ulong dropItemNo;

        public BtnConfirm(ulong dropItemNo)
        {
            this.dropItemNo = dropItemNo;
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
            QA_DropItem.Send(dropItemNo);
        }
    }
}
