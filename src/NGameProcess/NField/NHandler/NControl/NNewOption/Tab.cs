/*
 * On release, switches the new option screen to the tab whose index is held in the shared UI temp
 * key.
 */
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NNewOption
{
public class Tab : NBase.NObject.IHandler
{
    public Tab()
    {
    }
    // Public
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
        int value = (int)UIBase.NComponent.Static.Instance.Temp.Key;

        Field field = NGameObject.NObject.Static.Instance.Field;
        // Casting an int to an enum does not check the range, so a key that matches no ETab member
        // is passed to SetTab unchanged.
        field.NewOption.Control.SetTab((NGameObject.NControl.NewOption.ETab)value);
    }
}
}
