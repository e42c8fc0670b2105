/*
 * Opens the quick slot registration popup for the focused item and does nothing when no item is
 * focused. Registration is passed the item's flyweight, so it works by item kind, not by instance.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume
{
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl.NItemInfoPopupNew.NCommon.NListItems;
using Logic.NFeature;
using NGameProcess.NField.NFunction;
using Static = NGameObject.NObject.Static;

public class BtnRegist : IHandler
{
    public BtnRegist()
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
        Logic.NFeature.Item focusItem = Static.Instance.Field.ItemInfoPopup.FocusItem;
        if (focusItem == null)
            return;

        ItemQuickSlotRegistPopup.Open(focusItem.Base.Flyweight);
    }
}
}
