/*
 * Opens the transform confirm popup on tap, but only when the transform button's Active object is
 * active. Otherwise the tap is ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelTransform {
public class JewelTransformButton : NBase.NObject.IHandler
{
    public void OnDown()     {}

    public void OnLongDown() {}

    public void OnHover()     {}

    public void OnUp()     
	{
        var field = NGameObject.NObject.Static.Instance.Field;

        if (field.JewelTransform.Control.JewelTransformButton.Active.activeSelf) {
            NGameProcess.NField.NFunction.JewelTransform.OpenConfirmPopup();
        }
    }
}
}
