/*
 * Dismisses the transform result popup by unloading it and nulling the field's reference to it.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelTransform {
public class JewelTransformResultPopupButton : NBase.NObject.IHandler
{
    public void OnDown() {}

    public void OnLongDown() {}

    public void OnHover() {}

    public void OnUp()     
	{
        var field = NGameObject.NObject.Static.Instance.Field;

        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelTransformResultPopup>.Unload(field.JewelTransformResultPopup);
        field.JewelTransformResultPopup = null;
	}
}
}
