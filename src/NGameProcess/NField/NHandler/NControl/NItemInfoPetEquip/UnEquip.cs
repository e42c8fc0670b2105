/*
 * Pressing this button sends no unequip request; it only shows the system message keyed
 * Item_PetEquip_CantUnEquip.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip
{
using NGameObject;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;

public class UnEquip : IHandler
{
    public UnEquip()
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
        SystemMessage.Notify("Item_PetEquip_CantUnEquip");
    }
}

}
