/*
 * Opens the combine confirm popup on tap, but only when the combine button's Active object is
 * itself active. Taps while it is inactive do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class JewelCombineButton : NBase.NObject.IHandler
{
    public void OnDown()     {}

    public void OnLongDown() {}

    public void OnHover()     {}

    public void OnUp()     
    {
		var field = NGameObject.NObject.Static.Instance.Field;
        
        if (field.JewelCombine.Control.JewelCombineButton.Active.activeSelf) {
            NGameProcess.NField.NFunction.JewelCombine.OpenConfirmPopup();
        }
    }
}
}
