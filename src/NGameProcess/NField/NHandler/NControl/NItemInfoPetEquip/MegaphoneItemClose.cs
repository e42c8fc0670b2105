/*
 * Closes the item info popup on release: it clears the focus item, unloads the popup and drops
 * Field's reference to it, so later null checks on Field.ItemInfoPopup see it gone.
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

public class MegaphoneItemClose : IHandler
{
    public MegaphoneItemClose()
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
        Field.ItemInfoPopup.FocusItem = null;

        Loader<ItemInfoPopup>.Unload(Field.ItemInfoPopup);
        Field.ItemInfoPopup = null;
    }
}

}
