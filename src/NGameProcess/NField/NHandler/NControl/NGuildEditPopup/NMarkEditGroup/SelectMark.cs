/*
 * Releasing a mark slot makes it the only selected slot in the guild mark list. The pressed item
 * is read from the UI component's Temp key, and each shown slot is switched on or off by comparing
 * it with that item. The matching slot's GuildMark becomes SelectedMark for ChangeMark to send.
 */
using UnityEngine;
using UIBase.NObject.NList;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup
{
    public class SelectMark : NBase.NObject.IHandler
    {
        public SelectMark()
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
            // The as cast yields null when Temp.Key holds anything other than a MarkEditItem.
            var markEditItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NGuildEditPopup.MarkEditItem;
            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            // Only slots in the draggable panel's shown list are updated.
            foreach (UIListItem item in objectControl.MarkEditGroup.MarkList.DraggablePanel.ShownList)
            {
                var markEditSlot = item.GetComponent<NGameObject.NControl.NGuildEditPopup.MarkEditItem>();
              if (markEditSlot == markEditItem)
                {
                    markEditSlot.SlotButton.SetState(true);
                    objectControl.MarkEditGroup.SelectedMark = markEditSlot.GuildMark;
                }
                else
                {
                    markEditSlot.SlotButton.SetState(false);
                }
            }
        }
    }
}
