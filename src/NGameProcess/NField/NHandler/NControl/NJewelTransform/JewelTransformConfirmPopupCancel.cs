/*
 * Closes the jewel-transform confirm popup on tap and sends no transform request.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelTransform {
public class JewelTransformConfirmPopupCancel : NBase.NObject.IHandler
{
    public void OnDown()     {}

    public void OnLongDown() {}

    public void OnHover()     {}

    public void OnUp()     
	{
        NGameProcess.NField.NFunction.JewelTransform.CloseConfirmPopup();
    }
}
}
