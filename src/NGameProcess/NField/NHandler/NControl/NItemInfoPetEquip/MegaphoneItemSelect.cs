/*
 * Confirms the focused item for the megaphone registration popup by calling
 * MegaphoneItemRegistPopup.SelectItemInfoPopup, then closes the item info popup the same way the
 * close handler does.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip
{
using NGameObject;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup;
using Static = NGameObject.NObject.Static;

public class MegaphoneItemSelect : IHandler
{
    public MegaphoneItemSelect()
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
        Field Field = Static.Instance.Field;
        // This runs while the item info popup and its focus item still exist; clearing and
        // unloading happen only afterwards.
        NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup.MegaphoneItemRegistPopup.SelectItemInfoPopup();

        Field.ItemInfoPopup.FocusItem = null;

        Loader<ItemInfoPopup>.Unload(Field.ItemInfoPopup);
        Field.ItemInfoPopup = null;
    }
}

}
