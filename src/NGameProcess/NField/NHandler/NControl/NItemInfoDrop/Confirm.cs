/*
 * Releasing the drop popup's confirm control sends a drop request for the focused item's number.
 * The popup is left as it is.
 */
#region

using NBase.NObject;
using NGameObject.NObject;
using Logic.NPerform.NGame.NItem;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NItemInfoDrop
{
    public class Confirm : IHandler
    {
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
            var item = Static.Instance.Field.ItemInfoPopup.FocusItem;
            // With no focused item there is nothing to drop, so no request is sent.
            if (item == null) return;

            QA_DropItem.Send(item.Base.ItemNo);
        }
    }
}
