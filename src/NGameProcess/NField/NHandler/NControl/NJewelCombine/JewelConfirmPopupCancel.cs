/*
 * Closes the jewel-combine confirm popup on tap and sends no request.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class JewelConfirmPopupCancel : NBase.NObject.IHandler
{
    public void OnDown()     {}

    public void OnLongDown() {}

    public void OnHover()     {}

    public void OnUp()     
	{
        NGameProcess.NField.NFunction.JewelCombine.CloseConfirmPopup();
    }
}
}
