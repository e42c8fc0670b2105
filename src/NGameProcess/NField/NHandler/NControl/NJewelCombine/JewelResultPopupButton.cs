/*
 * Dismisses the combine result popup by unloading it and nulling the field's reference, so no
 * result popup is left recorded as open.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class JewelResultPopupButton : NBase.NObject.IHandler
{
    public void OnDown() {}

    public void OnLongDown() {}

    public void OnHover() {}

    public void OnUp()     
	{
        var field = NGameObject.NObject.Static.Instance.Field;

        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelCombineResultPopup>.Unload(field.JewelCombineResultPopup);
        field.JewelCombineResultPopup = null;
	}
}
}
