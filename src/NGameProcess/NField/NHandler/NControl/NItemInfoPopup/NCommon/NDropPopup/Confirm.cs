/*
 * On release, sends a drop request for the item recorded in the item info popup's infoData,
 * returning silently when infoData or its focus item is null.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NDropPopup
{
using NGameObject;
using NBase.NObject;
using Logic.NPerform.NGame.NItem;
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Static = NGameObject.NObject.Static;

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
        NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData = Static.Instance.Field.ItemInfoPopup.infoData;

        if (infoData == null)
            return;

        Item FocusItem = infoData.FocusItem;
        if (FocusItem == null)
            return;

        // The request names the item instance by its ItemNo, not by its kind.
        QA_DropItem.Send(FocusItem.Base.ItemNo);
    }
}
}
