/*
 * Releasing the button hands the drop to NFunction.NItemInfoPopup.Common.DropItem.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume
{
using NBase.NObject;
using NGameProcess.NField.NFunction.NItemInfoPopup;

//! 버린다
public class BtnDrop : IHandler
{
    public BtnDrop()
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
        NFunction.NItemInfoPopup.Common.DropItem();
    }
}
}
